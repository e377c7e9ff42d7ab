using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 相机管理器
    /// Makes sure the game camera exists: the object named "GameCamera" that HallManager finds
    /// and turns off while a web page is shown. One already in the scene is kept; otherwise it
    /// is made under this manager.
    /// </summary>
    public sealed class CameraManager : BaseUnityManager<CameraManager>
    {
        private const string GameCameraName = "GameCamera";

        public override void Init()
        {
            base.Init();
            GameObject cameraGo = GameObject.Find(GameCameraName);
            if (cameraGo == null)
            {
                cameraGo = new GameObject(GameCameraName);
                cameraGo.transform.SetParent(transform, false);
            }

            if (cameraGo.GetComponent<Camera>() == null)
            {
                cameraGo.AddComponent<Camera>();
            }
        }
    }
}

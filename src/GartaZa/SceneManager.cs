using System.Collections.Generic;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 场景管理器
    /// Holds the scenes SceneManagerRegister adds, by SceneIdx, and the current one. Switching is
    /// done by SceneSwitchManager.
    /// </summary>
    public sealed class SceneManager : BaseInterfaceManager<SceneManager>
    {
        /// <summary>
        /// 主场景编号
        /// </summary>
        public const int MainSceneIdx = 0;

        private readonly Dictionary<int, BaseScene> scenes = new Dictionary<int, BaseScene>();

        public BaseScene CurrScene { get; private set; }

        public void AddScene(BaseScene scene)
        {
            if (scene == null)
            {
                return;
            }

            // A later scene with the same SceneIdx replaces the earlier one.
            scenes[scene.SceneIdx] = scene;
        }

        public BaseScene GetScene(int sceneIdx)
        {
            BaseScene scene;
            scenes.TryGetValue(sceneIdx, out scene);
            return scene;
        }

        /// <summary>
        /// 进入主场景 (the first scene of the app)
        /// </summary>
        public void InitialMain(object param = null)
        {
            SwitchScene(MainSceneIdx, param);
        }

        public void SwitchScene(int sceneIdx, object param = null)
        {
            BaseScene scene = GetScene(sceneIdx);
            if (scene == null)
            {
                // The current scene stays as it was.
                Debug.LogError("SceneManager: no scene registered with index " + sceneIdx);
                return;
            }

            BaseScene prevScene = CurrScene;
            // CurrScene already names the new scene while SceneSwitchManager runs the switch;
            // prevScene is null on the first switch.
            CurrScene = scene;
            SceneSwitchManager.Instance.Switch(prevScene, scene, param);
        }

        public override void Dispose()
        {
            foreach (BaseScene scene in scenes.Values)
            {
                // Every registered scene is disposed, not only the current one.
                scene.Dispose();
            }

            scenes.Clear();
            CurrScene = null;
            base.Dispose();
        }
    }
}

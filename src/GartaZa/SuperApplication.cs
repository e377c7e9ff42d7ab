using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 游戏应用
    /// Init registers the app managers first and the game managers last, initialises them all
    /// (Init on each, then StartUp on each), then registers the game data: scenes, models, UI
    /// types, ctrls, UI ctrls, UI binders and common packages. Enable enters the main scene.
    /// The server-side registration (AppManagerRegister.RegisterData) runs when the main scene
    /// sends AppMsg.AppManagerRegister, and the loading screen is shown on AppMsg.InitUIMgr.
    /// </summary>
    public class SuperApplication : SApplication
    {
        private static SuperApplication mInstance;

        public static SuperApplication Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new SuperApplication();
                }

                return mInstance;
            }
        }

        /// <summary>
        /// 归因 ("organic" / "non_organic"), set from the ad SDK and sent with the login.
        /// </summary>
        public string attribution;

        public override void Init()
        {
            AppManagerRegister.Register();
            ManagerRegister.Register();
            ManagerOfManager.Instance.Init();

            ManagerRegister.RegisterData();

            AppDispatcher.Instance.AddListener(AppMsg.AppManagerRegister, OnAppManagerRegister);
            AppDispatcher.Instance.AddListener(AppMsg.InitUIMgr, OnInitUIMgr);
            // Errors and exceptions go to the server's debug log (ErrorLogKit, switched at login).
            Application.logMessageReceived += (condition, stackTrace, type) =>
            {
                if (type == LogType.Error || type == LogType.Exception)
                {
                    PrivoVel.NetKit.ErrorLogKit.Send("error", condition, stackTrace, attribution);
                }
            };

            if (AppObjConst.FrameGo != null && AppObjConst.FrameGo.GetComponent<AppLifeCycle>() == null)
            {
                AppObjConst.FrameGo.AddComponent<AppLifeCycle>();
            }
        }

        public override void Enable()
        {
            GameIManager.Instance.InitialMain();
        }

        private void OnAppManagerRegister(object obj)
        {
            AppManagerRegister.RegisterData();
        }

        private void OnInitUIMgr(object obj)
        {
            App.DisplayLoadingUI();
        }

        /// <summary>
        /// Passes the engine's focus and quit messages on as app messages.
        /// </summary>
        private sealed class AppLifeCycle : MonoBehaviour
        {
            private void OnApplicationFocus(bool hasFocus)
            {
                AppDispatcher.Instance.Dispatch(hasFocus ? MainThreadMsg.App_Focus_True : AppMsg.App_Focus_False, null);
            }

            private void OnApplicationQuit()
            {
                AppDispatcher.Instance.Dispatch(AppMsg.App_Quit, null);
            }
        }
    }
}

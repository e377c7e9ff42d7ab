/*
 * Holds the single running SApplication and forwards loading-screen show and hide requests as
 * AppDispatcher messages with no payload.
 */
namespace GartaZa
{
    public static class App
    {
        private static SApplication _sCurrSApplication;

        public static void InitApplication(SApplication sApplication)
        {
            // The application is stored first, then Init and Enable run on it in that order.
            _sCurrSApplication = sApplication;
            _sCurrSApplication.Init();
            _sCurrSApplication.Enable();
        }

        public static void DisplayLoadingUI()
        {
            AppDispatcher.Instance.Dispatch(AppMsg.UI_DisplayLoadingUI, null);
        }

        public static void HideLoadingUI(bool isDelay = false)
        {
            if (!isDelay)
                AppDispatcher.Instance.Dispatch(AppMsg.UI_HideLoadingUI, null);
            else
            {
                // The delayed form posts the same hide message 0.5 seconds later through a timer.
                TimerHelper.mEasy.AddTimer(0.5f, () =>
                {
                    AppDispatcher.Instance.Dispatch(AppMsg.UI_HideLoadingUI, null);
                });
            }
        }

        private static float LoadingProgressDelayTime;
    }
}

namespace GartaZa
{
    /// <summary>
    /// Opens and closes the start-up loading screen. Unlike the other screens it answers the App
    /// messages that App.DisplayLoadingUI and App.HideLoadingUI send on AppDispatcher; one
    /// LoadingUI at a time, built with the open message's argument.
    /// </summary>
    public class LoadingUICtrl : BaseUICtrl
    {
        private uint openUIMsg = AppMsg.UI_DisplayLoadingUI;
        private uint closeUIMsg = AppMsg.UI_HideLoadingUI;
        private LoadingUI ui;

        /// <summary>
        /// An open message while the screen is showing is ignored.
        /// </summary>
        public override void OpenUI(object args = null)
        {
            if (ui == null)
            {
                ui = new LoadingUI(this);
                ui.Open(args);
            }
        }

        /// <summary>
        /// Also called by LoadingUI itself once its bar is full. The reference is cleared even if
        /// the screen already closed, so the next open message builds a fresh one.
        /// </summary>
        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
                ui.Close();
            ui = null;
        }

        // GetCloseUIMsg keeps the base answer 0: the App ids belong to AppDispatcher, so a close
        // from the screen must call CloseUI directly rather than be dispatched on the UI
        // dispatcher.

        protected override void AddListener()
        {
            AppDispatcher.Instance.AddListener(openUIMsg, OpenUI);
            AppDispatcher.Instance.AddListener(closeUIMsg, CloseUI);
        }

        protected override void RemoveListener()
        {
            AppDispatcher.Instance.RemoveListener(openUIMsg, OpenUI);
            AppDispatcher.Instance.RemoveListener(closeUIMsg, CloseUI);
        }
    }
}

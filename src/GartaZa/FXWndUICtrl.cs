namespace GartaZa
{
    /// <summary>
    /// Opens and closes the effect window on UICtrlMsg.FXWndUI_Open and FXWndUI_Close, one FXWndUI
    /// at a time, built with the open message's argument. UICtrlMsg.PlayUIFX opens it if needed
    /// and plays the FxPlayData it carries.
    /// </summary>
    public class FXWndUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.FXWndUI_Open;
        private uint closeUIMsg = UICtrlMsg.FXWndUI_Close;
        private FXWndUI ui;

        /// <summary>
        /// An open message while the screen is showing is ignored.
        /// </summary>
        public override void OpenUI(object args = null)
        {
            if (ui == null)
            {
                ui = new FXWndUI(this);
                ui.Open(args);
            }
        }

        /// <summary>
        /// The reference is cleared even if the screen already closed itself, so the next open
        /// message builds a fresh one.
        /// </summary>
        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
                ui.Close();
            ui = null;
        }

        private void PlayUIFX(object args)
        {
            if (ui == null || ui.isClose)
            {
                ui = null;
                OpenUI();
            }
            ui.PlayFx(args as FxPlayData);
        }

        public override uint GetCloseUIMsg(string uiName)
        {
            return closeUIMsg;
        }

        protected override void AddListener()
        {
            uiCtrlDispatcher.AddListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.AddListener(closeUIMsg, CloseUI);
            uiCtrlDispatcher.AddListener(UICtrlMsg.PlayUIFX, PlayUIFX);
        }

        protected override void RemoveListener()
        {
            uiCtrlDispatcher.RemoveListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.RemoveListener(closeUIMsg, CloseUI);
            uiCtrlDispatcher.RemoveListener(UICtrlMsg.PlayUIFX, PlayUIFX);
        }
    }
}

namespace GartaZa
{
    /// <summary>
    /// Opens and closes the new level unlock popup on UICtrlMsg.UnlockLevelNewUI_Open and
    /// UnlockLevelNewUI_Close, one UnlockLevelNewUI at a time, built with the open message's
    /// argument.
    /// </summary>
    public class UnlockLevelNewUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.UnlockLevelNewUI_Open;
        private uint closeUIMsg = UICtrlMsg.UnlockLevelNewUI_Close;
        private UnlockLevelNewUI ui;

        /// <summary>
        /// An open message while the screen is showing is ignored.
        /// </summary>
        public override void OpenUI(object args = null)
        {
            if (ui == null)
            {
                ui = new UnlockLevelNewUI(this);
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

        public override uint GetCloseUIMsg(string uiName)
        {
            return closeUIMsg;
        }

        protected override void AddListener()
        {
            uiCtrlDispatcher.AddListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.AddListener(closeUIMsg, CloseUI);
        }

        protected override void RemoveListener()
        {
            uiCtrlDispatcher.RemoveListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.RemoveListener(closeUIMsg, CloseUI);
        }
    }
}

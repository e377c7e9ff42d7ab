/*
 * Opens and closes PrivacyUI when the PrivacyUI open and close messages arrive on the UI
 * dispatcher. OpenUI builds a new popup only while no instance is held, so a repeated open message
 * is ignored while it is shown. CloseUI closes the popup if it is not already closed, then drops
 * the reference so the next open builds a fresh one.
 */
namespace GartaZa
{
    public class PrivacyUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.PrivacyUI_Open;
        private uint closeUIMsg = UICtrlMsg.PrivacyUI_Close;
        private PrivacyUI ui;
        private PrivacyModel model;

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
           
        }

        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
                ui.Close();
            ui = null;
        }

        public override void OpenUI(object args = null)
        {
            if(ui==null)
            {
                ui = new PrivacyUI(this);
                ui.Open(args);
            }
        }

        /// <summary>
        /// Returns the same message for any uiName.
        /// </summary>
        public override uint GetOpenUIMsg(string uiName)
        {
            return openUIMsg;
        }

        public override uint GetCloseUIMsg(string uiName)
        {
            return closeUIMsg;
        }

        protected override void AddListener()
        {
            // These delegates must match the ones in RemoveListener, or the handlers stay
            // registered.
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

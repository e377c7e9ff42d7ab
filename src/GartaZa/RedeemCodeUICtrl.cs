/*
 * Opens and closes RedeemCodeUI when its open and close messages arrive on the UI dispatcher,
 * holding one instance at a time. OpenUI ignores an open message while a popup is held. CloseUI
 * closes the popup and clears the reference so the next open builds a new one. The server listener
 * hooks are empty.
 */
using PrivoVel.Common.Extensions;
using PrivoVel.Net;

namespace GartaZa
{
    public class RedeemCodeUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.RedeemCodeUI_Open;
        private uint closeUIMsg = UICtrlMsg.RedeemCodeUI_Close;
        private RedeemCodeUI ui;
        private RedeemCodeModel model;

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

        public override void OpenUI(object args = null)
        {
            if (ui == null)
            {
                ui = new RedeemCodeUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            // The popup is skipped if it is already closed, but the reference is still cleared.
            if (ui != null && !ui.isClose)
                ui.Close();
            ui = null;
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

        protected override void AddServerListener()
        {
        }

        protected override void RemoveServerListener()
        {
        }
    }
}

/*
 * Opens and closes the end-of-level popup in response to its own open and close dispatcher
 * messages, and holds at most one NewEndUI instance at a time. OpenUI builds and opens a view only
 * when none is held, so a repeated open message is ignored while the popup exists. CloseUI closes
 * the view only if it is not already closed, then drops the reference.
 */
using UnityEngine;

namespace GartaZa
{
    public class NewEndUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.NewEndUI_Open;
        private uint closeUIMsg = UICtrlMsg.NewEndUI_Close;
        private NewEndUI ui;
        private NewEndModel model;

        #region 生命周期函数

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
                ui = new NewEndUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
            {
                ui.Close();
            }

            // Cleared even when the view had already closed itself, so the next open message
            // always builds a fresh view.
            ui = null;
        }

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

        #endregion
    }
}

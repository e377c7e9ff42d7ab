/*
 * Opens and closes AddViewUI in response to the BuyslotUI_Open and BuyslotUI_Close messages on the
 * UI controller dispatcher, keeping at most one live instance.
 */
using FairyGUI;
using UnityEngine;
using PrivoVel.Common;

namespace GartaZa
{
    public class AddViewUICtrl : BaseUICtrl
    {
        AddViewUI ui;
        AddViewModel model;

        uint openUIMsg = UICtrlMsg.BuyslotUI_Open;
        uint closeUIMsg = UICtrlMsg.BuyslotUI_Close;
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {

        }

        public override void OpenUI(object args = null)
        {
            // While an instance exists, further open messages are ignored and their arguments are
            // dropped.
            if (ui == null)
            {
                ui = new AddViewUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
            {
                ui.Close();
            }
            // The reference is cleared even when the popup had already closed itself, so the next
            // open always builds a new instance.
            ui = null;
        }

        public override uint GetOpenUIMsg(string uiName)
        {
            // The same message is returned whatever uiName is passed.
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
    }
}

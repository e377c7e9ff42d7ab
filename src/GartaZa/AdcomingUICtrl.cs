/*
 * Opens and closes the countdown popup when the AdcomingUI_Open and AdcomingUI_Close messages
 * arrive. OpenUI builds an AdcomingUI only when none is held, so open messages that come while it
 * is showing are ignored. CloseUI closes the popup if it is still open and always drops the
 * reference. The next open therefore builds a fresh popup whose countdown starts again at 5.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using FairyGUI;
using Object = System.Object;

namespace GartaZa
{
    public class AdcomingUICtrl : BaseUICtrl
    {

        AdcomingUI ui;
        AdcomingModel model;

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
                ui = new AdcomingUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
            {
                ui.Close();
            }
            ui = null;
        }

        /// <summary>
        /// Fixed ids from UICtrlMsg. AddListener and RemoveListener read the same fields, so
        /// subscribing and unsubscribing stay matched.
        /// </summary>
        private uint openUIMsg = UICtrlMsg.AdcomingUI_Open;
        private uint closeUIMsg = UICtrlMsg.AdcomingUI_Close;

        /// <summary>
        /// Returns the same id for any uiName.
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

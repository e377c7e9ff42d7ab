/*
 * Opens and closes AlbumDetailUI on the AlbumDetailUI_Open and AlbumDetailUI_Close messages,
 * passing the open argument (the album index) through to the popup.
 */
using FairyGUI;
using UnityEngine;
using PrivoVel.Common;

namespace GartaZa
{
    public class AlbumDetailUICtrl : BaseUICtrl
    {
        AlbumDetailUI ui;
        AlbumDetailModel model;

        uint openUIMsg = UICtrlMsg.AlbumDetailUI_Open;
        uint closeUIMsg = UICtrlMsg.AlbumDetailUI_Close;

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {

        }

        public override void OpenUI(object args = null)
        {
            // A second open message while a popup is live is ignored, so its index does not
            // replace the one already shown.
            if (ui == null)
            {
                ui = new AlbumDetailUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
            {
                ui.Close();
            }
            // Cleared in every case so the next open message creates a fresh popup.
            ui = null;
        }

        public override uint GetOpenUIMsg(string uiName)
        {
            // uiName is not consulted; this controller answers with its single pair of messages.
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

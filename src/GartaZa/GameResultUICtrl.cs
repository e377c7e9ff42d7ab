/*
 * Opens and closes one GameResultUI at a time in response to the LevelSuccessUI open and close
 * messages. An open request that arrives while a popup exists is held in m_data, keeping only the
 * first, and replayed 0.2 s after the next close.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;

namespace GartaZa
{
    public class GameResultUICtrl : BaseUICtrl
    {

        GameResultUI ui;
        GameResultModel model;

        private uint openUIMsg = UICtrlMsg.LevelSuccessUI_Open;//打开UI
        private uint closeUIMsg = UICtrlMsg.LevelSuccessUI_Close;//关闭UI

        object m_data;//准备打开的数据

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
                ui = new GameResultUI(this);
                ui.Open(args);
            }
            else
            {
                // Only the first pending request is kept; later ones are dropped until it has been
                // replayed.
                if (m_data == null)
                {
                    m_data = args;
                }
            }
        }

        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
            {
                ui.Close();
            }

            // Cleared even if the popup had already closed, so the next OpenUI creates a new
            // GameResultUI.
            ui = null;

            if (m_data != null)
            {
                DOVirtual.DelayedCall(0.2f, () =>
                {
                    // m_data is passed before it is cleared; since ui is null here, OpenUI builds
                    // a new popup.
                    OpenUI(m_data);
                    m_data = null;
                }, true);
            }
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
    }
}

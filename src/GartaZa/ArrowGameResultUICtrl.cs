/*
 * Opens and closes the arrow game result popup in answer to its open and close messages, and
 * queues one open request that arrives while a popup is already showing. CloseUI reopens with that
 * queued argument 0.2 seconds later, so two results in a row appear one after the other.
 */
using FairyGUI;
using DG.Tweening;

namespace GartaZa
{
    public class ArrowGameResultUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.ArrowGameResultUI_Open;
        private uint closeUIMsg = UICtrlMsg.ArrowGameResultUI_Close;

        private ArrowGameResultUI ui;
        private ArrowGameResultModel model;

        /// <summary>
        /// Holds at most one queued args value; later opens while this is set are dropped.
        /// </summary>
        object m_data;

        protected override void OnInit()
        {

        }

        protected override void OnDispose()
        {

        }

        public override void OpenUI(object args = null)
        {
            // A fresh ArrowGameResultUI is built on each opening, so its per-instance state, such
            // as the one-shot reward flag, starts anew.
            if (ui == null)
            {
                ui = new ArrowGameResultUI(this);
                ui.Open(args);
            }
            else
            {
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

            // Cleared even when the popup was already closed, so the delayed OpenUI below builds a
            // new instance.
            ui = null;


            if (m_data != null)
            {
                // The queued value is cleared only after OpenUI reads it, so during that call it
                // still blocks queuing another value.
                DOVirtual.DelayedCall(0.2f, () => {

                    OpenUI(m_data);
                    m_data = null;

                });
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

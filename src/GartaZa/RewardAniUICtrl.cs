/*
 * Lets several reward animation windows exist at once. Every open message builds a new RewardAniUI
 * and queues it, and every close message dequeues the oldest one and closes it if it is still
 * open. If an open arrives while others are already queued, a 3-second timer later asks whichever
 * window is then at the head to close itself. The same pair of message ids is returned for every
 * uiName.
 */
using System.Collections.Generic;
using DG.Tweening;

namespace GartaZa
{
    public class RewardAniUICtrl : BaseUICtrl
    {
        private RewardAniModel model;

        private uint openUIMsg = UICtrlMsg.RewardAniUI_Open;
        private uint closeUIMsg = UICtrlMsg.RewardAniUI_Close;

        /// <summary>
        /// Open windows in arrival order; closes always take the oldest entry first.
        /// </summary>
        private Queue<RewardAniUI> removeList = new Queue<RewardAniUI>();

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

        public override void OpenUI(object args = null)
        {
            if (removeList.Count > 0)
            {
                // The head is read when the timer fires, not now, so it may be a different window
                // if CloseUI ran in the meantime. The count is checked again because the queue may
                // be empty by then.
                DOVirtual.DelayedCall(3f, () =>
                {
                    if (removeList.Count > 0)
                    {
                        removeList.Peek()?.CtrlCloseUI();
                    }
                });
            }
            RewardAniUI ui = new RewardAniUI(this);
            ui.Open(args);
            removeList.Enqueue(ui);
        }

        public override void CloseUI(object args = null)
        {
            if (removeList.Count > 0)
            {
                // The entry is dequeued even when its window is already closed, so that entry
                // still uses up one close message.
                RewardAniUI ui = removeList.Dequeue();
                if (ui != null && !ui.isClose)
                {
                    ui.Close();
                }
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

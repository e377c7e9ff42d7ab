/*
 * Keeps at most one RewardUI open and holds the reward data it shows. An open message is ignored
 * while a window exists. Otherwise its argument, cast to RewardData, becomes rewardInfo before the
 * window is built, because RewardUI reads it while opening. GetReward stamps one rate on every
 * entry and passes the whole set to RewardSystem.
 */
using FairyGUI.Utils;
using UnityEngine;

namespace GartaZa
{
    public class RewardUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.RewardUI_Open;
        private uint closeUIMsg = UICtrlMsg.RewardUI_Close;

        private RewardUI ui;

        private RewardModel model;
        
        
        /// <summary>
        /// Read by RewardUI during open and during every claim, so it must be set before the first
        /// open.
        /// </summary>
        public RewardData rewardInfo;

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
                // A null argument keeps the rewardInfo from the previous open. Any other type
                // makes the cast throw.
                if (args != null)
                {
                    rewardInfo = (RewardData)args;
                }
                ui = new RewardUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
            {
                ui.Close();
            }

            // Cleared even when the window was already closed, so the next open message builds a
            // new window.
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

        public void GetReward(int rate = 1)
        {
            //为不为1最终在CS端确实，但是前端肯定是按照这个倍率来吸取星星的。
            foreach (var data in rewardInfo.GetRewardDataList())
            {
                // Overwrites every entry's rate, including one set earlier, so a plain claim
                // resets all entries to 1.
                data.rate = rate;
            }
            RewardSystem.GetReward(rewardInfo);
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

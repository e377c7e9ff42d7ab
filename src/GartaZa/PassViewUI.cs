using System;
using System.Collections.Generic;
using FairyGUI;
using FGUI.ZM_Pass_14;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// Battle pass screen: one row per Passportrewards entry, each with a free and a paid reward.
    /// Row i (0-based) is pass level i + 1; it can be claimed once GameHelper.GetBattleLv()
    /// reaches that level, and the claimed levels are kept in Saveobject.battle_pass_freelist and
    /// battle_pass_paylist, the same 1-based numbers SaveData.battlepassred checks. The paid
    /// rewards need the pass (Saveobject.is_get_battlepass), which PassunlockUI sells.
    /// </summary>
    public class PassViewUI : BaseUI
    {
        /// <summary>
        /// Pages of com_item_award.type: the reward is coins or one of the three props.
        /// </summary>
        private const int AwardTypeCoin = 0;
        private const int AwardTypeProp = 1;

        /// <summary>
        /// Pages of com_item_award.state. The last two are paid rewards while the pass is not
        /// bought, before and after their level is reached.
        /// </summary>
        private const int AwardStateNotReached = 0;
        private const int AwardStateClaimable = 1;
        private const int AwardStateClaimed = 2;
        private const int AwardStateLocked = 3;
        private const int AwardStateLockedReached = 4;

        /// <summary>
        /// Pages of com_pass_item.state: the level is not reached, is the next one being played
        /// for, is reached with a reward left, or is reached with nothing left to claim.
        /// </summary>
        private const int RowStateNotReached = 0;
        private const int RowStateNext = 1;
        private const int RowStateReached = 2;
        private const int RowStateDone = 3;

        private com_pass_view ui;
        private List<Passportrewards> rewardList;

        public PassViewUI(PassViewUICtrl ctrl) : base(ctrl)
        {
            uiName = "PassViewUI";
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Pass_14";
            uiInfo.assetName = "com_pass_view";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnClose()
        {
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= UpdateRemainTime;
            GameHelper.showGameUI = true;
        }

        protected override void OnBind()
        {
            ui = baseUI as com_pass_view;
        }

        protected override void OnOpenBefore(object args)
        {
            if (Screen.safeArea.y != 0)
            {
                ui.gold.y += Screen.safeArea.y;
            }

            rewardList = ConfigSystem.GetConfig<Passportrewards>();
            ui.close.SetClick(CtrlCloseUI);
            ui.btn_recive.SetClick(ClaimAll);
            ui.btn_tips.SetClick(() =>
            {
                ui.progress_pass.show_tips.selectedIndex = ui.progress_pass.show_tips.selectedIndex == 0 ? 1 : 0;
            }, false);
            ui.list_panel.pass_list.itemRenderer = RenderItem;

            // The pass restarts every Passportrewards_CD days from battle_pass_time; the reset
            // itself happens when the puzzle screen opens, this only counts down to it.
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += UpdateRemainTime;
            UpdateRemainTime();
            InitView();
        }

        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.IAP_PAY_SUCCESS, PaySuccess);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Gold_refresh, RefreshView);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.IAP_PAY_SUCCESS, PaySuccess);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Gold_refresh, RefreshView);
        }

        /// <summary>
        /// Buying the pass is delivered by RainPlayUICtrl, which marks the reached paid levels as
        /// claimed and grants them while this screen is open; the rows only need redrawing.
        /// </summary>
        private void PaySuccess(object str)
        {
            if ((string)str == IAPPayManager.PRODUCT_PASS_BONUS)
            {
                InitView();
            }
        }

        private void RefreshView(object obj = null)
        {
            InitView();
        }

        /// <summary>
        /// Level, progress toward the next level, coin balance and every row. Safe to repeat after
        /// each claim or purchase.
        /// </summary>
        private void InitView()
        {
            int level = GameHelper.GetBattleLv();
            int exp = GameHelper.GetGameExp();
            ui.text_level.text = "Lv." + level;

            // Progress runs 0..100 like the lobby's pass button; past the last threshold the bar
            // stays full.
            ui.progress_pass.max = 100;
            if (level >= rewardList.Count)
            {
                ui.progress_pass.value = 100;
                ui.progress_pass.text_num.text = $"{exp}/{rewardList[rewardList.Count - 1].Eliminating_quantity}";
            }
            else
            {
                int need = rewardList[level].Eliminating_quantity;
                ui.progress_pass.value = need > 0 ? Math.Min(100f, (float)exp / need * 100f) : 100f;
                ui.progress_pass.text_num.text = $"{exp}/{need}";
            }

            ui.btn_recive.enabled = SaveData.battlepassred();
            ui.list_panel.pass_list.numItems = rewardList.Count;
            SetGold();
        }

        private void SetGold()
        {
            ui.gold.GetChild("text_gold").text = GameHelper.Get101Str(GameHelper.GetGoldNumber());
        }

        private void RenderItem(int index, GObject obj)
        {
            com_pass_item item = obj as com_pass_item;
            Passportrewards config = rewardList[index];
            int passLevel = index + 1;
            int level = GameHelper.GetBattleLv();
            bool reached = level >= passLevel;

            int freeState = GetFreeState(passLevel);
            int payState = GetPayState(passLevel);

            item.index_text.text = passLevel.ToString();
            item.is_full.selectedIndex = reached ? 1 : 0;
            if (!reached)
            {
                item.state.selectedIndex = passLevel == level + 1 ? RowStateNext : RowStateNotReached;
            }
            else if (freeState == AwardStateClaimable || payState == AwardStateClaimable)
            {
                item.state.selectedIndex = RowStateReached;
            }
            else
            {
                item.state.selectedIndex = RowStateDone;
            }

            SetAward(item.free_item, config.Free_rewards_type, config.Free_rewards_num, freeState);
            SetAward(item.pay_item, config.Paid_rewards_type, config.Paid_rewards_num, payState);

            item.free_item.btn_claim.SetClick(() =>
            {
                if (GetFreeState(passLevel) == AwardStateClaimable)
                {
                    ClaimOne(index, item.free_item, false, config.Free_rewards_type, config.Free_rewards_num);
                }
            });
            item.pay_item.btn_claim.SetClick(() =>
            {
                int state = GetPayState(passLevel);
                if (state == AwardStateClaimable)
                {
                    ClaimOne(index, item.pay_item, true, config.Paid_rewards_type, config.Paid_rewards_num);
                }
                else if (state == AwardStateLocked || state == AwardStateLockedReached)
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.PassunlockUI_Open);
                }
            });
        }

        private int GetFreeState(int passLevel)
        {
            if (GameHelper.GetBattleLv() < passLevel)
            {
                return AwardStateNotReached;
            }

            return SaveData.GetSaveObject().battle_pass_freelist.Contains(passLevel) ? AwardStateClaimed : AwardStateClaimable;
        }

        private int GetPayState(int passLevel)
        {
            bool reached = GameHelper.GetBattleLv() >= passLevel;
            if (!SaveData.GetSaveObject().is_get_battlepass)
            {
                return reached ? AwardStateLockedReached : AwardStateLocked;
            }

            if (!reached)
            {
                return AwardStateNotReached;
            }

            return SaveData.GetSaveObject().battle_pass_paylist.Contains(passLevel) ? AwardStateClaimed : AwardStateClaimable;
        }

        /// <summary>
        /// Reward type 0 is coins; types 1 to 3 are the props 0 to 2 of GameHelper.AddItemNumber,
        /// as RainPlayUICtrl grants them for the bought pass.
        /// </summary>
        private void SetAward(com_item_award award, int rewardType, int rewardNum, int state)
        {
            award.type.selectedIndex = rewardType == 0 ? AwardTypeCoin : AwardTypeProp;
            award.state.selectedIndex = state;
            award.item_loader.url = GetRewardIcon(rewardType);
            award.number_text.text = "x" + (rewardType == 0 ? GameHelper.Get101Str(rewardNum) : rewardNum.ToString());
        }

        /// <summary>
        /// The item art the three-day gift shows for coins and the three props.
        /// </summary>
        private static string GetRewardIcon(int rewardType)
        {
            switch (rewardType)
            {
                case 0:
                    return "ui://threeDaysGift/3DAYS_prs_001";
                case 1:
                    return "ui://threeDaysGift/3DAYS_prs_003";
                case 2:
                    return "ui://threeDaysGift/3DAYS_prs_004";
                case 3:
                    return "ui://threeDaysGift/3DAYS_prs_002";
            }

            return null;
        }

        /// <summary>
        /// Claims one reward of row index. The level is recorded before the reward is handed out,
        /// so a second tap during the reward dialog finds it claimed. Coins go through the reward
        /// dialog, whose multiplier wheel reads Passportrewards[index] for RewardOrigin.Passview.
        /// </summary>
        private void ClaimOne(int index, com_item_award award, bool isPaid, int rewardType, int rewardNum)
        {
            Saveobject save = SaveData.GetSaveObject();
            (isPaid ? save.battle_pass_paylist : save.battle_pass_freelist).Add(index + 1);
            SaveData.SaveDataFunc();

            if (rewardType == 0)
            {
                RewardData rewardData = new RewardData();
                RewardSingleData singleData = new RewardSingleData(101, rewardNum, RewardOrigin.Passview, index)
                {
                    startPosition = GameHelper.GetUICenterPosition(award.btn_claim),
                    endPosition = GameHelper.GetUICenterPosition(ui.gold.GetChild("icon"))
                };
                rewardData.AddReward(singleData);
                rewardData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.Dialog | RewardDisplayType.RewardFly;
                rewardData.AddCompleted(isSuccess =>
                {
                    if (!isClose)
                    {
                        SetGold();
                    }
                });
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, rewardData);
            }
            else
            {
                GameHelper.AddItemNumber(rewardType - 1, rewardNum);
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Sheep_item_refresh, null);
            }

            InitView();
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshRedDot, null);
        }

        /// <summary>
        /// Claims every reward that is ready, free and (with the pass) paid, at once: the props are
        /// added and the coins fly together without the multiplier dialog.
        /// </summary>
        private void ClaimAll()
        {
            Saveobject save = SaveData.GetSaveObject();
            int level = GameHelper.GetBattleLv();
            int gold = 0;
            int[] props = new int[3];
            bool isClaimed = false;

            for (int i = 0; i < rewardList.Count && i < level; i++)
            {
                int passLevel = i + 1;
                if (!save.battle_pass_freelist.Contains(passLevel))
                {
                    save.battle_pass_freelist.Add(passLevel);
                    AddToTotal(rewardList[i].Free_rewards_type, rewardList[i].Free_rewards_num, ref gold, props);
                    isClaimed = true;
                }

                if (save.is_get_battlepass && !save.battle_pass_paylist.Contains(passLevel))
                {
                    save.battle_pass_paylist.Add(passLevel);
                    AddToTotal(rewardList[i].Paid_rewards_type, rewardList[i].Paid_rewards_num, ref gold, props);
                    isClaimed = true;
                }
            }

            if (!isClaimed)
            {
                return;
            }

            SaveData.SaveDataFunc();
            for (int i = 0; i < props.Length; i++)
            {
                GameHelper.AddItemNumber(i, props[i]);
            }

            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Sheep_item_refresh, null);

            if (gold > 0)
            {
                GameHelper.GetRewardOnly(gold, RewardOrigin.Passview, ui.btn_recive, ui.gold.GetChild("icon"), isSuccess =>
                {
                    if (!isClose)
                    {
                        SetGold();
                    }
                });
            }

            InitView();
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshRedDot, null);
        }

        private static void AddToTotal(int rewardType, int rewardNum, ref int gold, int[] props)
        {
            if (rewardType == 0)
            {
                gold += rewardNum;
            }
            else if (rewardType >= 1 && rewardType <= props.Length)
            {
                props[rewardType - 1] += rewardNum;
            }
        }

        /// <summary>
        /// Seconds left until the pass restarts, shown in days while more than one day is left.
        /// </summary>
        private void UpdateRemainTime()
        {
            int cd = rewardList != null && rewardList.Count > 0 ? rewardList[0].Passportrewards_CD : 0;
            int time = SaveData.GetSaveObject().battle_pass_time + cd * 24 * 3600 - (int)GameHelper.GetNowTime();
            if (time < 0)
            {
                time = 0;
            }

            if (time > 3600 * 24)
            {
                ui.remain_time.text = CommonHelper.TimeFormat(time, CountDownType.Day, "D");
            }
            else
            {
                ui.remain_time.text = CommonHelper.TimeFormat(time, CountDownType.Hour);
            }
        }
    }
}

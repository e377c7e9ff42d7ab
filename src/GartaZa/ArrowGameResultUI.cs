/*
 * Runs the arrow game's end-of-level popup. OnOpenBefore reads a SuccessData, sets the win or lose
 * visuals and award text, and wires the buttons, then InitView fills the cash-task progress panel
 * and starts the multiplier wheel. The claim, double-reward and wheel paths end in GetReward,
 * which the isget flag lets run once per instance and which closes the popup 0.7 seconds after a
 * successful reward. Buttons that start a reward first swap the other handlers for empty ones, so
 * later taps do nothing. The wheel loops because tween t0 calls Scroll on completion and Scroll
 * replays t0, until StartScroll's speed-up has decayed and the centre item shows the target rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using FairyGUI;
using FGUI.GameResult_08;
using FGUI.LG_Common;
using FGUI.ZM_Common_01;
using Spine.Unity;
using UnityEngine;
using Debug = UnityEngine.Debug;
using btn_claim = FGUI.ZM_Common_01.btn_claim;

namespace GartaZa
{
    public class ArrowGameResultUI : BaseUI
    {
        /// <summary>
        /// The controller passed to the constructor; it is also handed to BaseUI through
        /// base(ctrl).
        /// </summary>
        private ArrowGameResultUICtrl ctrl;
        private GameResultModel model;
        private com_end ui;
        private bool IsWin;
        private bool IsLevelSuccess;
        private bool IsH5Reward;
        private Action closeCallback;


        /// <summary>
        /// The same object that arrived as args. The writes in OnOpenBefore therefore change the
        /// caller's SuccessData too, and Scroll reads ch_number, rate and boost_array from it.
        /// </summary>
        private SuccessData successData_;
        /// <summary>
        /// Set on the first GetReward call so that later calls from other buttons or wheel stops
        /// grant nothing more.
        /// </summary>
        private bool isget = false;
        /// <summary>
        /// Starting values only. OnOpenBefore overwrites both from SuccessData, and with the gift
        /// switch off it forces them back to 20 and 2.
        /// </summary>
        private float AwardNum = 20;
        private int AwardRate = 10;


        /// <summary>
        /// Counts timeEvent calls; reset to 0 on every fourth call, when the broadcast tween plays.
        /// </summary>
        private int time_count = 0;


        public ArrowGameResultUI(ArrowGameResultUICtrl ctrl) : base(ctrl)
        {
            // Identifies this popup to BaseUI; SetUIInfo supplies the FairyGUI package and
            // component it loads.
            uiName = "ArrowGameResultUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            // A popup-layer component with a background mask and without open or close animations.
            uiInfo.packageName = "GameResult_08";
            uiInfo.assetName = "com_end";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            // Pairs with the false sent in OnOpenBefore, so StopArrowTouch is true after the popup
            // closes.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.StopArrowTouch, true);


            // Holds whatever the two win effects attached through their ref argument; InitView
            // clears it on every opening.
            closeCallback?.Invoke();

        }

        protected override void OnBind()
        {
            // Every other member reads the component through this typed field, so binding must
            // happen before OnOpenBefore.
            ui = baseUI as com_end;
        }


        protected override void OnOpenBefore(object args)
        {
            // Sent with false when the popup opens; OnClose sends true.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.StopArrowTouch, false);

            // When the screen's safe area doesn't start at y 0, moves the gold button down by 68;
            // InitView applies the same shift to top_group.
            if (UnityEngine.Screen.safeArea.y != 0)
            {
                ui.btn_gold.y += 68;
            }

            ((com_money) ui.top_money).btn_ch.title = GameHelper.getDesByKey("ch_out_1");



            if (GameHelper.IsGiftSwitch())
            {
                ui.switchgift.selectedIndex = 1;
            }
            ui.tips_text.text = GameHelper.getDesByKey("ww_condition_lv");

            // The caller must pass a SuccessData as args, because its fields are read below
            // without a null check.
            SuccessData successData = args as SuccessData;
            AwardNum = successData.ch_number;
            AwardRate = successData.rate;
            IsWin = successData.IsWin;
            IsLevelSuccess = successData.IsLevelSuccess;
            IsH5Reward = successData.IsH5Reward;

            successData_ = successData;



            // With the gift switch off, the shared SuccessData has its fraction dropped (12.7
            // becomes 12) and its rate forced to 2; Scroll later multiplies by that rate.
            if (!GameHelper.IsGiftSwitch())
            {
                successData_.ch_number = (int)successData_.ch_number;
                successData_.rate = 2;
            }

            if (!GameHelper.IsGiftSwitch())
            {
                // In this mode the award is always 20 with a rate of 2, whatever SuccessData held,
                // so the ad path of btn_mult grants 40.
                AwardNum = 20;
                AwardRate = 2;
                ui.btn_claim.title = Language.GetContentParams("exchange_succ", AwardNum);
            }
            else
            {
                ui.btn_claim.title = GameHelper.getChString((decimal) AwardNum);
            }


            // The victory sound is skipped when the stored soundVolume preference is 0; a missing
            // preference counts as 1.
            if (IsWin && PlayerPrefs.GetFloat("soundVolume", 1) > 0)
            {
                SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("Victoriously");
            }



            if (IsWin)
            {
                ui.win_lose.selectedIndex = 1;

            }
            else
            {
                ui.win_lose.selectedIndex = 2;

                ui.lab_lose_des.text = GameHelper.getDesByKey("game_resulte_1");
            }

            // On a loss this restart first sets level state 3, reopens the game UI and resets the
            // game. Win or lose, it then asks LevelSuccessUI to close.
            CommonExpand.SetClick(ui.btn_restart, () =>
            {
                GameHelper.addInterAdnumber();

                if (!IsWin)
                {
                    GameHelper.SetLevelstate(3);
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.OpenGameUI_Open, true);
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.sendLog, false); 
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, false); 


                }

                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Close, null);



            }, false, true);


            ((btn_claim) ui.com_arrow_end.btn_watchAd).state.selectedIndex = DataMgr.ArrowResultLevel.Value == 1 ? 1 : 0;
            ((btn_claim) ui.com_arrow_end.btn_watchAd).title = DataMgr.ArrowResultLevel.Value == 1 ? Language.GetContent("free_revive") : Language.GetContent("revive");
            // ArrowResultLevel 1 gives one free revive: the value drops to 0 and the game resets
            // with true. From then on, value 0 makes the revive wait for a successful video ad.
            // Any other value does nothing.
            CommonExpand.SetClick(ui.com_arrow_end.btn_watchAd, () => {

                if (DataMgr.ArrowResultLevel.Value == 1)
                {

                    DataMgr.ArrowResultLevel.Value = 0;
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, true);

                    CtrlCloseUI();
                    return;
                }

                if (DataMgr.ArrowResultLevel.Value == 0)
                {



                        GameHelper.ShowVideoAd("gameResult", (success) => {
                            if (success)
                            {
                                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, true);

                                CtrlCloseUI();
                            }
                        });
                    



                    return;
                }
            }, false, true);
            // The restart and back buttons behave the same: open GameAgainUI, then close this
            // popup.
            CommonExpand.SetClick(ui.com_arrow_end.btn_restart, () => {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.GameAgainUI_Open, null);
                CtrlCloseUI();
            }, false, true);
            CommonExpand.SetClick(ui.com_arrow_end.btn_back, () => {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.GameAgainUI_Open, null);
                CtrlCloseUI();
            }, false, true);

            ui.btn_mult.GetChild("title").text = Language.GetContentParams(" redeem_success", AwardRate);
            // H5 rewards hide the whole cash-task panel, although InitView still fills its text.
            if (successData.IsH5Reward)
            {
                ui.com_ch.visible = false;
            }


            // Must run before the win effects below, since it sets closeCallback to null and those
            // effects take closeCallback by ref.
            InitView();


            // A win shows the award just earned; a loss shows the current Ticket or Coin balance
            // instead.
            if (IsWin)
            {
                if (GameHelper.IsGiftSwitch())
                {
                    ui.text_award.text = GameHelper.Get102Str((decimal) AwardNum);
                }
                else
                {
                    ui.text_award.text = ((int) AwardNum).ToString();
                }

                var fx = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.bg_parent, Fx_Type.fx_win, ref closeCallback);

                // Spine SetAnimation(track, name, loop): the win effect loops "out", while the
                // star effect plays once.
                fx.state.SetAnimation(0, "out", true);


                var fx1 = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.bg_parent_title, Fx_Type.fx_winstar, ref closeCallback);
                fx1.state.SetAnimation(0, "animation", false);


            }
            else
            {
                if (GameHelper.IsGiftSwitch())
                {
                    ui.text_award.text = GameHelper.Get102Str(DataMgr.Ticket.Value);
                }
                else
                {
                    ui.text_award.text = DataMgr.Coin.Value.ToString();
                }

            }

            ui.com_ch.btn_cash.title = GameHelper.getDesByKey("ch_out_1");

            // While LargeRewardNum is below FreeClaims, btn_mult shows state 1 and its tap spins
            // the wheel without an ad. After that, the piggy-bank image appears only when
            // PiggyBankSwitch is 1.
            if (GameHelper.IsGiftSwitch())
            {



                if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
                {
                    ((btn_claim3) ui.btn_mult).state.selectedIndex = 1;
                }
                else
                {
                    if (ConfigSystem.GetCommonConf().PiggyBankSwitch == 1)
                    {
                        ((btn_claim3) ui.btn_mult).img_saveingpot.visible = true;
                    }
                }


            }

            // N0 prints the coin balance with group separators and no decimals; N uses the
            // culture's default of two decimals for tickets.
            ui.btn_gold.GetChild("text_gold").text = $"{DataMgr.Coin.Value:N0}";
            ui.top_money.GetChild("text_gold").text = $"{DataMgr.Ticket.Value:N}";
            // With the gift switch on, a tap spins the wheel: free while claims remain, otherwise
            // after a successful ad. With it off, a successful ad grants twice AwardNum directly.
            // On the spin paths the reward comes from Scroll once the wheel stops.
            CommonExpand.SetClick(ui.btn_mult, () => {


                if (GameHelper.IsGiftSwitch())
                {
                    if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
                    {

                        CommonExpand.SetClick(ui.com_ch.btn_cash, () => { }, false, true);
                        CommonExpand.SetClick(ui.btn_claim, () => { }, false, true);
                        CommonExpand.SetClick(ui.btn_mult, () => { }, false, true);


                        StartScroll();

                        return;
                    }

                    GameHelper.ShowVideoAd("reward_lobby", (bool isSuccess) => {

                        if (isSuccess)
                        {


                            CommonExpand.SetClick(ui.com_ch.btn_cash, () => { }, false, true);
                            CommonExpand.SetClick(ui.btn_claim, () => { }, false, true);
                            CommonExpand.SetClick(ui.btn_mult, () => { }, false, true);


                            StartScroll();

                        }
                });

                return;
                }


                GameHelper.ShowVideoAd("reward_lobby", (bool isSuccess) => {

                        if (isSuccess)
                        {


                            CommonExpand.SetClick(ui.com_ch.btn_cash, () => { }, false, true);
                            CommonExpand.SetClick(ui.btn_claim, () => { }, false, true);
                            CommonExpand.SetClick(ui.btn_mult, () => { }, false, true);

                            GetReward(AwardNum * 2);
            }
                });

            }, false, true);
            // The plain claim grants AwardNum once and bumps the interstitial counter two seconds
            // later.
            CommonExpand.SetClick(ui.btn_claim, () => {

                CommonExpand.SetClick(ui.com_ch.btn_cash, () => { }, false, true);
                CommonExpand.SetClick(ui.btn_claim, () => { }, false, true);
                CommonExpand.SetClick(ui.btn_mult, () => { }, false, true);


                GetReward(AwardNum);

                DOVirtual.DelayedCall(2, () => {
                    GameHelper.addInterAdnumber();


                });
            }, false, true);
        }





        #region 奖励领取
        /// <summary>
        /// 领取奖励
        /// </summary>
        private void GetReward(float awardNum)
        {
            // One-shot guard: a second caller returns before any reward data is built.
            if (isget) { return; }
            isget = true;
            RewardData rewardData = new RewardData();
            int mtype = 101;
            Vector2 target = GameHelper.GetUICenterPosition(ui.btn_gold);
            // Gift mode pays type 102 toward top_money and converts the amount by the
            // exchange-rate multiplier, rounded to two decimals (20 × 1.5 = 30.00). Otherwise it
            // pays type 101 toward btn_gold.
            if (GameHelper.IsGiftSwitch())
            {
                mtype = 102;
                target = GameHelper.GetUICenterPosition(ui.top_money);

                awardNum = (float) Math.Round(awardNum * GameHelper.GetExchangeRateVo().Multi, 2);
            }

            RewardSingleData rewardSingleData = new RewardSingleData(mtype, (decimal) awardNum, RewardOrigin.Play);
            rewardSingleData.startPosition = GameHelper.GetUICenterPosition(ui.btn_mult);
            // The flying reward starts at btn_mult and lands 110 units less on both axes than the
            // target's centre.
            rewardSingleData.endPosition = new Vector2(target.x - 110, target.y - 110);
            rewardData.AddReward(rewardSingleData);
            rewardData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;
            // Registered before the GetReward dispatch. Only a successful grant closes the popup,
            // 0.7 seconds later, and resets the game with false first when IsLevelSuccess is set.
            rewardData.AddCompleted((success) => {
                if (success)
                {
                    DOVirtual.DelayedCall(0.7f, () => {
                        if (IsLevelSuccess)
                        {
                            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, false);
                        }

                        CtrlCloseUI();
                    });
                }
            });
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, rewardData);



            // One second later, ignoring Unity's time scale, the top_money text counts from 0 up
            // to the Ticket balance over one second and is shown with two decimals.
            DOVirtual.DelayedCall(1, () => {

                DOVirtual.Float(0, (float) DataMgr.Ticket.Value, 1, (value) => {

                    ui.top_money.GetChild("text_gold").text = ((decimal) value).ToString("0.00");


                });

            }, true);
        }


        /// <summary>
        /// 刷新金币
        /// </summary>
        private void RefreshGold(decimal coin = -1)
        {
            // Any negative argument, including the default -1, means "use the current Coin
            // balance".
            if (coin < 0)
            {
                coin = DataMgr.Coin.Value;
            }
            CommonHelper.ShowNumAnim((ui.btn_gold as com_gold).text_gold, coin, 102, 1f);
        }


        protected override void OnOpen(object args)
        {
        }

        protected override void OnHide()
        {
        }

        protected override void OnDisplay(object args)
        {
        }

        /// <summary>
        /// Paired with RemoveListener so timeEvent stops receiving HallManager's UpdateSecondEvent
        /// once the popup is removed.
        /// </summary>
        protected override void AddListener()
        {
            HallManager.Instance.UpdateSecondEvent += timeEvent;
        }

        protected override void RemoveListener()
        {
            HallManager.Instance.UpdateSecondEvent -= timeEvent;
        }





        private void timeEvent()
        {
            time_count++;
            // The tween runs on every fourth call; e.g. calls 1 to 3 only count, and call 4 resets
            // the counter to 0.
            if (time_count > 3)
            {
                time_count = 0;
                // Tween t0 plays first. When it completes, the broadcast line gets a random name
                // and amount, and t1 plays.
                ui.com_ch.broad.t0.Play(() => {
                    int nameIndex = UnityEngine.Random.Range(0, exBrPoolModel.config_name_list.Count);
                    int moneyIndex = UnityEngine.Random.Range(0, exBrPoolModel.config_money_list.Count);
                    DateTime.Now.AddSeconds(-UnityEngine.Random.Range(3600, 7200));
                    string broadcast = string.Format(GameHelper.getDesByKey("makeup_5"), exBrPoolModel.config_name_list[nameIndex], exBrPoolModel.config_money_list[moneyIndex]);
                    ui.com_ch.broad.cast_text.text = broadcast;
                    ui.com_ch.broad.t1.Play();
                });
            }
        }
        #endregion

        #region 任务界面
        /// <summary>
        /// 初始化任务
        /// </summary>
        private void InitView()
        {
            if (UnityEngine.Screen.safeArea.y != 0)
            {
                ui.top_group.y += 68;

            }


            // Clears handlers left from an earlier opening before the win effects take it by ref.
            closeCallback = null;

            // With the gift switch off, the broadcast, the task panel and the wheel are all
            // skipped.
            if (!GameHelper.IsGiftSwitch())
            {
                return;
            }

            int n1 = UnityEngine.Random.Range(0, exBrPoolModel.config_name_list.Count);
            int n2 = UnityEngine.Random.Range(0, exBrPoolModel.config_money_list.Count);
            string str = string.Format(GameHelper.getDesByKey("makeup_5"), exBrPoolModel.config_name_list[n1], exBrPoolModel.config_money_list[n2]);
            ui.com_ch.broad.cast_text.text = str;


            // An empty task history returns here, before the wheel setup at the end, so the wheel
            // then never spins.
            if (DataMgr.MakeupTaskHistory.Value.Count == 0)
            {
                return;
            }

            // Uses the newest history entry and finds its config row by tableId.
            MakeupTaskData taskData = DataMgr.MakeupTaskHistory.Value.Last();
            Makeup config = ConfigSystem.GetConfig<Makeup>().FirstOrDefault(makeup => makeup.id == taskData.tableId);
            // Cash button: first disables all four reward buttons. A win grants AwardNum and opens
            // MakeupConfirmUI two seconds later. A loss opens it at once, after setting level
            // state 3, and resets the game with false.
            CommonExpand.SetClick(ui.com_ch.btn_cash, () => {

                CommonExpand.SetClick(ui.btn_claim, () => { }, false, true);
                CommonExpand.SetClick(ui.btn_mult, () => { }, false, true);
                CommonExpand.SetClick(ui.com_ch.btn_cash, () => { }, false, true);
                CommonExpand.SetClick(ui.top_money.GetChild("btn_ch"), () => { }, false, true);
                if (IsWin)
                {
                    GetReward(AwardNum);

                    DOVirtual.DelayedCall(2, () => {
                        GameHelper.addInterAdnumber();

                        uiCtrlDispatcher.Dispatch(UICtrlMsg.MakeupConfirmUI_Open, taskData);
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Close, null);

                    }); return;
                }
                GameHelper.addInterAdnumber();

                if (!IsWin)
                {
                    GameHelper.SetLevelstate(3);


                }

                uiCtrlDispatcher.Dispatch(UICtrlMsg.MakeupConfirmUI_Open, taskData);
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Close, null);
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, false); 
            }, false, true);


            // Same flow as the cash button, except that the loss path sends no reset_game.
            CommonExpand.SetClick(ui.top_money.GetChild("btn_ch"), () => {

                CommonExpand.SetClick(ui.btn_claim, () => { }, false, true);
                CommonExpand.SetClick(ui.btn_mult, () => { }, false, true);
                CommonExpand.SetClick(ui.com_ch.btn_cash, () => { }, false, true);
                CommonExpand.SetClick(ui.top_money.GetChild("btn_ch"), () => { }, false, true);
                if (IsWin)
                {
                    GetReward(AwardNum);

                    DOVirtual.DelayedCall(2, () => {
                        GameHelper.addInterAdnumber();

                        uiCtrlDispatcher.Dispatch(UICtrlMsg.MakeupConfirmUI_Open, taskData);
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Close, null);
                    }); return;

                }
                GameHelper.addInterAdnumber();

                if (!IsWin)
                {
                    GameHelper.SetLevelstate(3);


                }

                uiCtrlDispatcher.Dispatch(UICtrlMsg.MakeupConfirmUI_Open, taskData);
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Close, null);
            }, false, true);



            //配置
            if (DataMgr.Ticket.Value < (decimal) config.item_need)
            {
                //提现任务
                string str1 = string.Format(GameHelper.getDesByKey("makeup_2"), config.item_need);
                ui.com_ch.ch_text.text = str1;

                if (DataMgr.Ticket.Value > (decimal) config.item_need)
                {
                    ui.com_ch.progress.width = 656;
                    ui.com_ch.progress_text.text = GameHelper.Get102Str((decimal) config.item_need) + "/" + GameHelper.Get102Str((decimal) config.item_need);
                }
                else
                {
                    // Bar width scales with the ticket share of item_need, e.g. 30 of 100 tickets
                    // gives 656 × 0.3 = 196.8 out of a full 656.
                    ui.com_ch.progress.width = 656 * ((float) DataMgr.Ticket.Value / config.item_need);
                    ui.com_ch.progress_text.text = GameHelper.Get102Str(DataMgr.Ticket.Value) + "/" + GameHelper.Get102Str((decimal) config.item_need);
                }
                Debug.Log((float) DataMgr.Ticket.Value);
                //提现
            }
            else if (taskData.videoCount < config.ad_need)
            {

                // Reached once tickets meet item_need: the next requirement shown is the number of
                // watched videos.
                string str2 = string.Format(GameHelper.getDesByKey("makeup_1"), config.ad_need);
                ui.com_ch.ch_text.text = str2;
                //广告

                if (taskData.videoCount > config.ad_need)
                {
                    ui.com_ch.progress.width = 656;
                    ui.com_ch.progress_text.text = config.ad_need.ToString() + "/" + config.ad_need.ToString();
                }
                else
                {
                    // For example, 2 of 5 videos gives 656 × 2 / 5 = 262.4.
                    ui.com_ch.progress.width = 656f * taskData.videoCount / config.ad_need;
                    ui.com_ch.progress_text.text = taskData.videoCount.ToString() + "/" + config.ad_need.ToString();
                }
            }
            else if (GameHelper.GetLevel() <= config.levels_need)
            {
                // The level step counts completed levels as GetLevel() - 1, so level 4 against a
                // need of 10 shows 3/10.
                string str3 = string.Format(GameHelper.getDesByKey("makeup_3"), config.levels_need);
                ui.com_ch.ch_text.text = str3;

                ui.com_ch.progress.width = 656 * (GameHelper.GetLevel() - 1) / config.levels_need;
                ui.com_ch.progress_text.text = (GameHelper.GetLevel() - 1).ToString() + "/" + config.levels_need.ToString();
                //等级

            }
            else
            {
                // When every requirement is met, the panel looks ahead to the row with id tableId
                // + 1, or reuses the current row if none exists.
                Makeup makeup = ConfigSystem.GetConfig<Makeup>().FirstOrDefault(m => m.id == taskData.tableId + 1);
                if (makeup == null)
                {
                    makeup = config;
                }
                string str1 = string.Format(GameHelper.getDesByKey("makeup_2"), makeup.item_need);
                ui.com_ch.ch_text.text = str1;

                // Only tickets above the current item_need count toward the next row. For example,
                // 130 tickets, a current need of 100 and a next need of 50 show 30/50 and a width
                // of 393.6.
                if ((float) (DataMgr.Ticket.Value - (decimal) config.item_need) < makeup.item_need)
                {
                    string str2 = string.Format(GameHelper.getDesByKey("makeup_2"), makeup.item_need);
                    ui.com_ch.ch_text.text = str2;
                    ui.com_ch.progress.width = 656 * ((float) (DataMgr.Ticket.Value - (decimal) config.item_need) / makeup.item_need);
                    ui.com_ch.progress_text.text = GameHelper.Get102Str(DataMgr.Ticket.Value - (decimal) config.item_need) + "/" + GameHelper.Get102Str((decimal) makeup.item_need);
                    //提现
                }
                else if (taskData.videoCount < makeup.ad_need)
                {
                    string str3 = string.Format(GameHelper.getDesByKey("makeup_1"), makeup.ad_need);
                    ui.com_ch.ch_text.text = str3;

                    if (taskData.videoCount > makeup.ad_need)
                    {
                        ui.com_ch.progress.width = 656;
                        ui.com_ch.progress_text.text = makeup.ad_need.ToString() + "/" + makeup.ad_need.ToString();
                    }
                    else
                    {
                        ui.com_ch.progress.width = 656 * ((float) taskData.videoCount / makeup.ad_need);
                        ui.com_ch.progress_text.text = taskData.videoCount.ToString() + "/" + makeup.ad_need.ToString();
                    }
                }
                else if (GameHelper.GetLevel() <= makeup.levels_need)
                {
                    string str4 = string.Format(GameHelper.getDesByKey("makeup_3"), makeup.levels_need);
                    ui.com_ch.ch_text.text = str4;
                    ui.com_ch.progress.width = 656f * (GameHelper.GetLevel() - 1) / makeup.levels_need;
                    ui.com_ch.progress_text.text = (GameHelper.GetLevel() - 1).ToString() + "/" + makeup.levels_need.ToString();
                }
                else
                {
                    string str5 = string.Format(GameHelper.getDesByKey("makeup_3"), makeup.levels_need);
                    ui.com_ch.ch_text.text = str5;

                    ui.com_ch.progress.width = 656f * (GameHelper.GetLevel() - 1) / makeup.levels_need;
                    if (GameHelper.GetLevel() > makeup.levels_need)
                    {
                        ui.com_ch.progress.width = 656 * 1;
                        ui.com_ch.progress_text.text = makeup.levels_need.ToString() + "/" + makeup.levels_need.ToString();
                    }
                    else
                    {
                        ui.com_ch.progress.width = 590f * (GameHelper.GetLevel() - 1) / makeup.levels_need;
                        ui.com_ch.progress_text.text = (GameHelper.GetLevel() - 1).ToString() + "/" + makeup.levels_need.ToString();
                    }
                }
            }

            // Runs only in gift mode and only when boost_array is set. Tween t0's completion calls
            // Scroll, which restarts t0, so the wheel keeps spinning from here.
            if ((successData_.boost_array != null) && GameHelper.IsGiftSwitch())
            {
                (ui.wheel.GetChild("wheel_") as wheel_).t0.Play(Scroll);


                (ui.wheel.GetChild("wheel_") as wheel_).t1.Play(() => {
                    rate_idnex++;
                    ui.btn_mult.title = "(" + GameHelper.getChString(((decimal) successData_.ch_number * (decimal) successData_.boost_array[rate_idnex % successData_.boost_array.Length])) + ")";
                });


                // The first title reads boost_array[3] without a modulo, so boost_array needs at
                // least four entries.
                ui.btn_mult.title = "(" + GameHelper.getChString(((decimal) successData_.ch_number * (decimal) successData_.boost_array[rate_idnex])) + ")";


                list_1 = new List<item_wheel>() {
                    (ui.wheel.GetChild("wheel_") as wheel_).item_0, (ui.wheel.GetChild("wheel_") as wheel_).item_1, (ui.wheel.GetChild("wheel_") as wheel_).item_2, (ui.wheel.GetChild("wheel_") as wheel_).item_3,
                    (ui.wheel.GetChild("wheel_") as wheel_).item_4, (ui.wheel.GetChild("wheel_") as wheel_).item_5, (ui.wheel.GetChild("wheel_") as wheel_).item_6, (ui.wheel.GetChild("wheel_") as wheel_).item_7,
                };

                for (int i = 0; i < list_1.Count; i++)
                {
                    // Item types cycle through 0, 1 and 2; with scroll_number 0, the eight items
                    // get 0,1,2,0,1,2,0,1.
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + successData_.boost_array[i % successData_.boost_array.Length].ToString();
                }
            }
        }

        /// <summary>
        /// Index into boost_array for btn_mult's title. It starts at 3, grows on each t1 completion
        /// and is wrapped by the array length when read.
        /// </summary>
        int rate_idnex = 3;

        /// <summary>
        /// 1 means idle spinning; 2, set by StartScroll, means slowing down until the wheel stops
        /// on the target rate.
        /// </summary>
        private int scroll_type = 1;


        /// <summary>
        /// Sets t0's time scale to 5 (the same property is assigned twice). Scroll then lowers it
        /// by 0.3 each step.
        /// </summary>
        private void StartScroll()
        {
            (ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale = (ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale = 5f;

            scroll_type = 2;
        }

        /// <summary>
        /// The eight wheel items in item_0..item_7 order. InitView fills the list, and Scroll needs
        /// it before the first step.
        /// </summary>
        List<item_wheel> list_1;
        int scroll_number = 0;
        /// <summary>
        /// Reused eight-slot buffer for the multipliers shown after each step.
        /// </summary>
        List<int> rate_list = new List<int>();

        /// <summary>
        /// 滚动
        /// </summary>
        private void Scroll()
        {
            if (scroll_type == 1)
            {


                // Each step shifts the window by one. With five boosts and scroll_number 1, the
                // items read indices 1,2,3,4,0,1,2,3.
                scroll_number++;

                rate_list.Clear();
                for (int i = 0; i < 8; i++)
                {
                    rate_list.Add(successData_.boost_array[(scroll_number + i) % successData_.boost_array.Length]);
                }


                for (int i = 0; i < list_1.Count; i++)
                {
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + rate_list[i].ToString();
                }


                (ui.wheel.GetChild("wheel_") as wheel_).t1.Play(() => {
                    rate_idnex++;
                    ui.btn_mult.title = "(" + GameHelper.getChString(((decimal) successData_.ch_number * (decimal) successData_.boost_array[rate_idnex % successData_.boost_array.Length])) + ")";
                });

                (ui.wheel.GetChild("wheel_") as wheel_).t0.Play(Scroll);
            }
            else
            {


                scroll_number++;

                rate_list.Clear();
                for (int i = 0; i < 8; i++)
                {
                    rate_list.Add(successData_.boost_array[(scroll_number + i) % successData_.boost_array.Length]);
                }

                // The stop test runs before this step's relabel and slowdown. From 5, ten 0.3
                // decrements reach 2.0, so the 11th step after StartScroll is the first that can
                // stop, and only when item 4 shows the target rate.
                if ((ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale < 2.2f && list_1[4].text_rate.text == "X" + successData_.rate.ToString())
                {

                    // The reward is ch_number times the target rate, e.g. 20 × 3 = 60, before
                    // GetReward applies the exchange multiplier.
                    float num = successData_.ch_number * successData_.rate;


                    if (GameHelper.IsGiftSwitch())
                    {
                        GetReward(num);

                    }
                    else
                    {
                        GetReward(num);
                    }
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshMakeupData, null);
                    // Counts this spin against FreeClaims and saves it at once; returning here
                    // leaves t0 unplayed, which ends the loop.
                    SaveData.GetSaveObject().LargeRewardNum++;

                    SaveData.SaveDataFunc();

                    return;
                }


                for (int i = 0; i < list_1.Count; i++)
                {
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + rate_list[i].ToString();
                    Debug.Log((ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale);
                }


                (ui.wheel.GetChild("wheel_") as wheel_).t1.Play(() => {
                    rate_idnex++;
                    ui.btn_mult.title = "(" + GameHelper.getChString(((decimal) successData_.ch_number * (decimal) successData_.boost_array[rate_idnex % successData_.boost_array.Length])) + ")";
                });

                (ui.wheel.GetChild("wheel_") as wheel_).t0.Play(Scroll);


                (ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale -= 0.3f;


            }

        }






        #endregion
    }
}

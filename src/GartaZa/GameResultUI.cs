/*
 * Runs the end-of-level popup. OnOpenBefore reads a SuccessData, fills the win or loss labels and
 * binds the claim, double-claim, revive, restart and back buttons. It then calls InitView, which
 * with the gift switch on fills the withdrawal task panel and starts the multiplier wheel. Claim
 * paths end in GetReward, whose isget flag lets one payout through per instance and which closes
 * the popup after a successful reward. The wheel repeats through Scroll each time transition t0
 * ends; StartScroll sets scroll_type to 2, after which each pass slows until slot 4 shows the
 * target rate. A per-second HallManager event rotates the broadcast text.
 */
using DG.Tweening;
using FairyGUI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace GartaZa
{
    public class GameResultUI : BaseUI
    {
        GameResultUICtrl ctrl;
        GameResultModel model;
        FGUI.GameResult_08.com_end ui;
        /// <summary>
        /// Picks the win or lose look, the sound, the shown amount and which branch the restart and
        /// cash-out buttons take.
        /// </summary>
        bool IsWin;
        /// <summary>
        /// When true, GetReward dispatches reset_game(false) before closing the popup.
        /// </summary>
        bool IsLevelSuccess;
        bool IsH5Reward;    //是否H5提现
        /// <summary>
        /// Invoked by OnClose; InitView clears it, and the win effects set through SetFx receive it
        /// by reference.
        /// </summary>
        Action closeCallback;
        /// <summary>
        /// Starts at 20 and is replaced by SuccessData.ch_number; with the gift switch off,
        /// OnOpenBefore forces it back to 20.
        /// </summary>
        float AwardNum = 20;   //结算奖励
        /// <summary>
        /// Shown on btn_mult as "Claim X" plus this value; forced to 2 when the gift switch is off.
        /// </summary>
        int AwardRate = 10;   //倍率
        /// <summary>
        /// Kept for the wheel, which reads ch_number, rate and boost_array from it long after
        /// opening.
        /// </summary>
        SuccessData successData_;
        /// <summary>
        /// Set by the first GetReward call and never cleared, so later calls on this instance
        /// return at once.
        /// </summary>
        bool isget = false;   //是否已经获取
        /// <summary>
        /// Counts second ticks; the broadcast rotates once the count passes 3, that is on every
        /// fourth tick.
        /// </summary>
        int time_count = 0;
        /// <summary>
        /// Index into boost_array for the btn_mult preview; starts at 3, grows by one per t1
        /// completion and is read modulo the array length.
        /// </summary>
        int rate_idnex = 3;
        /// <summary>
        /// The eight wheel slots item_0 to item_7, filled in InitView; Scroll treats slot 4 as the
        /// stopping slot.
        /// </summary>
        List<FGUI.LG_Common.item_wheel> list_1;
        /// <summary>
        /// Reused buffer holding the eight rates for the current wheel pass.
        /// </summary>
        List<int> rate_list = new List<int>();

        /// <summary>
        /// Offset of the wheel window into boost_array and of the three-way slot style, advanced
        /// once per pass.
        /// </summary>
        int scroll_number;
        /// <summary>
        /// 1 keeps the wheel idling; 2, set by StartScroll, makes each pass slow down until it
        /// stops on the target rate.
        /// </summary>
        int scroll_type = 1;
        public GameResultUI(GameResultUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "GameResultUI";
            this.ctrl = ctrl;
        }
        protected override void SetUIInfo(UIInfo uiInfo)
        {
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
        /// <summary>
        /// Re-enables arrow touch, which OnOpenBefore disabled, then runs whatever closeCallback
        /// holds.
        /// </summary>
        protected override void OnClose()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.StopArrowTouch, true);
            closeCallback?.Invoke();
        }
        protected override void OnBind()
        {
            // Every other method reaches the widgets through this typed view, so the cast has to
            // match the asset named in SetUIInfo.
            this.ui = this.baseUI as FGUI.GameResult_08.com_end;
        }

        /// <summary>
        /// Sets up the whole popup from args, expected to be a SuccessData; InitView is called
        /// part-way, after the award fields are set.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            // Blocks arrow input while the popup shows; OnClose sends true to undo it.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.StopArrowTouch, false);

            // A nonzero safe-area y moves btn_gold down by 68 units; InitView does the same for
            // top_group.
            if (Screen.safeArea.y != 0)
            {
                ui.btn_gold.y += 68;
            }
            ui.top_money.btn_ch.title = GameHelper.getDesByKey("ch_out_1");
            if (GameHelper.IsGiftSwitch())
            {
                ui.switchgift.selectedIndex = 1;
            }
            ui.tips_text.text = GameHelper.getDesByKey("ww_condition_lv");
            // Copies the award figures; with any other args the fields keep their defaults and
            // successData_ stays unset.
            if (args is SuccessData sss)
            {
                AwardNum = sss.ch_number;
                AwardRate = sss.rate;
                IsWin = sss.IsWin;
                IsLevelSuccess = sss.IsLevelSuccess;
                IsH5Reward = sss.IsH5Reward;
                this.successData_ = sss;
            }
            if (!GameHelper.IsGiftSwitch())
            {
                successData_.ch_number = (int)successData_.ch_number;
                successData_.rate = 2;
            }
            // With the gift switch off, the popup pays a fixed 20 at a rate of 2, shown as a plain
            // number; otherwise the amount is formatted by getChString.
            if (!GameHelper.IsGiftSwitch())
            {
                AwardNum = 20;
                AwardRate = 2;
                ui.btn_claim.title = "Claim(" + AwardNum + ")";
            }
            else {
                ui.btn_claim.title = "Claim(" + GameHelper.getChString((decimal)AwardNum) + ")";
            }
            
            
            // The victory sound plays only when the saved soundVolume, which defaults to 1, is
            // above zero.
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

            // Does nothing while GetCloseResult is false. On a loss it sets level state 3, reopens
            // the game UI, logs and resets the game; on a win it only closes the popup.
            CommonExpand.SetClick(ui.btn_restart, () =>
            {
                if (!GameHelper.GetCloseResult())
                {
                    return;
                }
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
            // An ArrowResultLevel of 1 marks a free revive, shown with button state 1 and the
            // "Free Revive" title.
            ui.com_arrow_end.btn_watchAd.state.selectedIndex = DataMgr.ArrowResultLevel.Value==1?1:0;
            ui.com_arrow_end.btn_watchAd.title = DataMgr.ArrowResultLevel.Value==1?"Free Revive":"Revive";
            CommonExpand.SetClick(ui.com_arrow_end.btn_watchAd, () =>
            {
                // The free revive is spent by setting the value to 0 before resetting with true;
                // at 0 a rewarded video has to succeed first, and any other value does nothing.
                if (DataMgr.ArrowResultLevel.Value==1) {
                    DataMgr.ArrowResultLevel.Value = 0;
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, true);
                    CtrlCloseUI();
                }else if (DataMgr.ArrowResultLevel.Value==0) {
                    GameHelper.ShowVideoAd("gameResult", (bool success) =>
                    {
                        if (success)
                        {
                            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, true);
                            CtrlCloseUI();
                        }
                    });
                }
            }, false, true);
            // Restart and back behave the same: open GameAgainUI, then close this popup.
            CommonExpand.SetClick(ui.com_arrow_end.btn_restart, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.GameAgainUI_Open, null);
                CtrlCloseUI();
            }, false, true);
            CommonExpand.SetClick(ui.com_arrow_end.btn_back, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.GameAgainUI_Open, null);
                CtrlCloseUI();
            }, false, true);
            // Default title; InitView overwrites it with a wheel preview when boost_array is set
            // and the gift switch is on.
            ui.btn_mult.GetChild("title").text = "Claim X" + AwardRate;

            if (args is SuccessData)
            {
                SuccessData successData = args as SuccessData;

                // An H5 reward hides the withdrawal panel com_ch.
                if (successData.IsH5Reward)
                {
                    ui.com_ch.visible = false;
                }
            }

            // Has to follow the field setup above. It clears closeCallback, so the SetFx calls
            // below, which take closeCallback by reference, run after that reset.
            InitView();

            // A win shows the award amount. A loss shows the current balance instead: tickets with
            // the gift switch on, coins otherwise.
            if (IsWin)
            {
                if (GameHelper.IsGiftSwitch())
                {
                    ui.text_award.text = GameHelper.Get102Str((decimal)AwardNum);
                }
                else {
                    ui.text_award.text = ((int)AwardNum).ToString();
                }
                
                SingletonUnity<FXManager>.Instance.SetFx<Spine.Unity.SkeletonAnimation>(ui.bg_parent, Fx_Type.fx_win, ref closeCallback).state.SetAnimation(0, "out", true);
                SingletonUnity<FXManager>.Instance.SetFx<Spine.Unity.SkeletonAnimation>(ui.bg_parent_title, Fx_Type.fx_winstar, ref closeCallback).state.SetAnimation(0, "animation", false);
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

            // While LargeRewardNum is below FreeClaims, btn_mult shows state 1 and its click spins
            // the wheel without an ad. Once free claims are used up, the piggy-bank icon shows if
            // PiggyBankSwitch is 1.
            if (GameHelper.IsGiftSwitch())
            {
                if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
                {
                    ((FGUI.ZM_Common_01.btn_claim3)ui.btn_mult).state.selectedIndex = 1;
                }
                else if (ConfigSystem.GetCommonConf().PiggyBankSwitch == 1) {
                    (ui.btn_mult.GetChild("img_saveingpot") as FairyGUI.GImage).visible = true;
                }
                
            }

            // N0 groups thousands and drops decimals, e.g. 12345 becomes 12,345 in an en-US
            // culture.
            ui.btn_gold.GetChild("text_gold").text = string.Format("{0:N0}", DataMgr.Coin.Value);
            ui.top_money.GetChild("text_gold").text = DataMgr.Ticket.Value + "";

            // Double-claim. With the gift switch on it spins the wheel, and the payout comes later
            // from Scroll. With the switch off, a successful video pays AwardNum * 2, which is 40
            // because AwardNum is forced to 20.
            CommonExpand.SetClick(ui.btn_mult, () =>
            {
                if (!GameHelper.GetCloseResult())
                {
                    return;
                }

                if (GameHelper.IsGiftSwitch())
                {
                    if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
                    {
                        // The claim buttons are rebound to empty actions before the wheel starts;
                        // GetReward's isget flag separately guards against a second payout.
                        CommonExpand.SetClick(ui.com_ch.btn_cash, () =>
                        {

                        }, false, true);
                        CommonExpand.SetClick(ui.btn_claim, () =>
                        {

                        }, false, true);
                        CommonExpand.SetClick(ui.btn_mult, () =>
                        {

                        }, false, true);
                        StartScroll();
                        return;
                    }


                    // Once free claims are used up, a successful rewarded video is needed before
                    // the same spin.
                    GameHelper.ShowVideoAd("reward_lobby", (bool isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            CommonExpand.SetClick(ui.com_ch.btn_cash, () =>
                            {

                            }, false, true);
                            CommonExpand.SetClick(ui.btn_claim, () =>
                            {

                            }, false, true);
                            CommonExpand.SetClick(ui.btn_mult, () =>
                            {

                            }, false, true);
                            StartScroll();
                        }
                    });

                } else
                {
                    GameHelper.ShowVideoAd("reward_lobby", (bool isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            CommonExpand.SetClick(ui.com_ch.btn_cash, () =>
                            {

                            }, false, true);
                            CommonExpand.SetClick(ui.btn_claim, () =>
                            {

                            }, false, true);
                            CommonExpand.SetClick(ui.btn_mult, () =>
                            {

                            }, false, true);
                            GetReward(AwardNum * 2);
                        }
                    });

                }

            }, false, true);
            // Single claim: rebinds the three claim buttons to empty actions, pays AwardNum, and
            // calls addInterAdnumber two seconds later.
            CommonExpand.SetClick(ui.btn_claim, () =>
            {
                if (!GameHelper.GetCloseResult())
                {
                    return;
                }

                CommonExpand.SetClick(ui.com_ch.btn_cash, () =>
                {

                }, false, true);
                CommonExpand.SetClick(ui.btn_claim, () =>
                {

                }, false, true);
                CommonExpand.SetClick(ui.btn_mult, () =>
                {

                }, false, true);
                GetReward(AwardNum);
                DOVirtual.DelayedCall(2, () =>
                {
                    GameHelper.addInterAdnumber();
                }, true);
                
            }, false, true);
        }

        /// <summary>
        /// Builds one reward that flies from btn_mult toward a balance widget and hands it to the
        /// GameMsg.GetReward listener. On successful completion it waits 0.7 s, resets the game if
        /// the level succeeded, and closes the popup.
        /// </summary>
        void GetReward(float awardNum)
        {
            if (isget)
            {
                return;
            }
            isget = true;
            RewardData data = new RewardData();
            // Type 101 flies to btn_gold; with the gift switch on, type 102 flies to top_money.
            int rewardType = 101;
            Vector2 endPosition = GameHelper.GetUICenterPosition(ui.btn_gold, true);
            if (GameHelper.IsGiftSwitch()) {
                rewardType = 102;
                endPosition = GameHelper.GetUICenterPosition(ui.top_money, true);
            }
            // The landing point is offset by 110 on both axes, e.g. a centre of (500, 300) lands
            // at (390, 190).
            RewardSingleData data1 = new RewardSingleData(rewardType, (decimal)awardNum, RewardOrigin.Play, 0)
            {
                startPosition = GameHelper.GetUICenterPosition(ui.btn_mult, true),
                endPosition = new Vector2(endPosition.x - 110, endPosition.y - 110)
            };
            data.AddReward(data1);
            data.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;
            // A failed completion leaves the popup open.
            data.AddCompleted((bool success) =>
            {
                if (success)
                {
                    DOVirtual.DelayedCall(0.7f, () =>
                    {
                        if (IsLevelSuccess)
                        {
                            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, false);
                        }
                        CtrlCloseUI();
                    }, true);
                }
            });
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, data);
            // After one second, top_money counts up from 0 to the ticket balance over one second
            // with two decimals, e.g. 12.5 shows as 12.50.
            DOVirtual.DelayedCall(1, () =>
            {
                DOVirtual.Float(0, (float)DataMgr.Ticket.Value, 1, (float value) =>
                {
                    ui.top_money.GetChild("text_gold").text = ((decimal)value).ToString("0.00");
                });
            }, true);
        }

        /// <summary>
        /// 刷新金币
        /// </summary>
        private void RefreshGold(decimal coin = -1)
        {
            // Any negative value, including the default -1, means the current coin balance is
            // used.
            if (coin < 0)
            {
                coin = DataMgr.Coin.Value;
            }

            CommonHelper.ShowNumAnim((ui.btn_gold as FGUI.ZM_Common_01.com_gold).text_gold, coin, 102, 1f);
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

        protected override void AddListener()
        {
            // timeEvent runs on each HallManager second tick while the listener is registered.
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += new Action(timeEvent);
        }
        protected override void RemoveListener()
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // one added in AddListener.
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= new Action(timeEvent);
        }

        private void timeEvent()
        {
            // On every fourth tick this resets the count and plays t0. When t0 ends, it writes a
            // random name and amount from the broadcast pool into the makeup_5 text and plays t1.
            time_count += 1;
            if (time_count > 3)
            {
                time_count = 0;
                ui.com_ch.broad.t0.Play(() =>
                {
                    int b = UnityEngine.Random.Range(0, exBrPoolModel.config_name_list.Count);
                    int c = UnityEngine.Random.Range(0, exBrPoolModel.config_money_list.Count);
                    DateTime d = DateTime.Now.AddSeconds(-UnityEngine.Random.Range(3600, 7200));
                    string cc = string.Format(GameHelper.getDesByKey("makeup_5"), exBrPoolModel.config_name_list[b], exBrPoolModel.config_money_list[c]);
                    ui.com_ch.broad.cast_text.text = cc;
                    ui.com_ch.broad.t1.Play();
                });
            }
        }

        /// <summary>
        /// Fills the withdrawal panel and the wheel, but only with the gift switch on. It returns
        /// early, after setting the broadcast text, when the withdrawal task history is empty.
        /// </summary>
        private void InitView() {
            if (Screen.safeArea.y != 0)
            {
                ui.top_group.y += 68;
            }
	        // Cleared here so only callbacks stored after this point run on close.
	        closeCallback = null;
            if (!GameHelper.IsGiftSwitch()) {
                return;
            }
            int index = UnityEngine.Random.Range(0, exBrPoolModel.config_name_list.Count);
            int index2 = UnityEngine.Random.Range(0, exBrPoolModel.config_money_list.Count);
            string cast = string.Format(GameHelper.getDesByKey("makeup_5"), exBrPoolModel.config_name_list[index], exBrPoolModel.config_money_list[index2]);
            ui.com_ch.broad.cast_text.text = cast;
            if (DataMgr.MakeupTaskHistory.Value.Count==0) {
                return;
            }
            // The latest task in history drives the panel; its config row is matched by tableId.
            MakeupTaskData makeupTaskData = DataMgr.MakeupTaskHistory.Value.Last();
            Makeup makeup = ConfigSystem.GetConfig<Makeup>().FirstOrDefault(makeup => makeup.id == makeupTaskData.tableId);
            // Cash-out checks GetCloseResult and rebinds the four claim buttons to empty actions.
            // On a win it pays AwardNum, then two seconds later opens MakeupConfirmUI and closes
            // this popup. On a loss it sets level state 3, opens the confirm UI, closes and resets
            // the game at once.
            CommonExpand.SetClick(ui.com_ch.btn_cash, () =>
            {
                if (!GameHelper.GetCloseResult())
                {
                    return;
                }
                CommonExpand.SetClick(ui.btn_claim, () =>
                {

                }, false, true);
                CommonExpand.SetClick(ui.btn_mult, () =>
                {

                }, false, true);
                CommonExpand.SetClick(ui.com_ch.btn_cash, () =>
                {

                }, false, true);
                CommonExpand.SetClick(ui.top_money.GetChild("btn_ch"), () =>
                {

                }, false, true);
                if (IsWin)
                {
                    GetReward(AwardNum);
                    DOVirtual.DelayedCall(2, () =>
                    {
                        GameHelper.addInterAdnumber();
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.MakeupConfirmUI_Open, makeupTaskData);
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Close, null);
                    }, true);
                }
                else
                {
                    GameHelper.addInterAdnumber();
                    if (!IsWin)
                    {
                        GameHelper.SetLevelstate(3);
                    }
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.MakeupConfirmUI_Open, makeupTaskData);
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Close, null);
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, false);
                }
            }, false, true);
            // Same as btn_cash above, except that it skips the GetCloseResult check and a loss
            // does not reset the game.
            CommonExpand.SetClick(ui.top_money.GetChild("btn_ch"), () =>
            {
                CommonExpand.SetClick(ui.btn_claim, () =>
                {

                }, false, true);
                CommonExpand.SetClick(ui.btn_mult, () =>
                {

                }, false, true);
                CommonExpand.SetClick(ui.com_ch.btn_cash, () =>
                {

                }, false, true);
                CommonExpand.SetClick(ui.top_money.GetChild("btn_ch"), () =>
                {

                }, false, true);

                if (IsWin)
                {
                    GetReward(AwardNum);
                    DOVirtual.DelayedCall(2, () =>
                    {
                        GameHelper.addInterAdnumber();
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.MakeupConfirmUI_Open, makeupTaskData);
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Close, null);
                    }, true);
                }
                else
                {
                    GameHelper.addInterAdnumber();
                    if (!IsWin)
                    {
                        GameHelper.SetLevelstate(3);
                    }
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.MakeupConfirmUI_Open, makeupTaskData);
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Close, null);
                }
            }, false, true);
            // The panel shows the first unmet requirement of the current tier, checked in the
            // order tickets, watched videos, level; 656 is the full bar width.
            if ((float)DataMgr.Ticket.Value < makeup.item_need)
            {
                string aaa = string.Format(GameHelper.getDesByKey("makeup_2"), makeup.item_need);
                ui.com_ch.ch_text.text = aaa;
                if ((float)DataMgr.Ticket.Value > makeup.item_need)
                {
                    ui.com_ch.progress.width = 656;
                    ui.com_ch.progress_text.text = GameHelper.Get102Str((decimal)makeup.item_need) + "/" + GameHelper.Get102Str((decimal)makeup.item_need);
                }
                else
                {
                    // E.g. 3 tickets against a need of 10 gives a bar width of 196.8.
                    ui.com_ch.progress.width = 656 * ((float)DataMgr.Ticket.Value / makeup.item_need);
                    ui.com_ch.progress_text.text = GameHelper.Get102Str(DataMgr.Ticket.Value) + "/" + GameHelper.Get102Str((decimal)makeup.item_need);
                }
                Debug.Log((float)DataMgr.Ticket.Value);
            }
            else if (makeupTaskData.videoCount < makeup.ad_need)
            {
                string aaa = string.Format(GameHelper.getDesByKey("makeup_1"), makeup.ad_need);
                ui.com_ch.ch_text.text = aaa;
                if (makeupTaskData.videoCount > makeup.ad_need)
                {
                    ui.com_ch.progress.width = 656;
                    ui.com_ch.progress_text.text = makeup.ad_need + "/" + makeup.ad_need;
                }
                else
                {
                    // E.g. 2 of 5 videos gives a bar width of 262.4.
                    ui.com_ch.progress.width = 656 * ((float)makeupTaskData.videoCount / makeup.ad_need);
                    ui.com_ch.progress_text.text = makeupTaskData.videoCount + "/" + makeup.ad_need;
                }

            }
            else if (GameHelper.GetLevel() <= makeup.levels_need)
            {
                // Progress counts completed levels as level minus 1, e.g. level 4 with a need of
                // 10 shows 3/10.
                string aaa = string.Format(GameHelper.getDesByKey("makeup_3"), makeup.levels_need);
                ui.com_ch.ch_text.text = aaa;
                ui.com_ch.progress.width = 656 * (GameHelper.GetLevel() - 1) / makeup.levels_need;
                ui.com_ch.progress_text.text = (GameHelper.GetLevel() - 1) + "/" + makeup.levels_need;
            }
            else
            {
                // All current requirements are met, so the next tier (tableId + 1) is shown, or
                // the current one again if no such row exists.
                Makeup zhongjian = ConfigSystem.GetConfig<Makeup>().FirstOrDefault(makeup => makeup.id == (makeupTaskData.tableId + 1));
                if (zhongjian == null)
                {
                    zhongjian = makeup;
                }
                
                string ba = string.Format(GameHelper.getDesByKey("makeup_2"), zhongjian.item_need);
                ui.com_ch.ch_text.text = ba;
                
                // Tickets are counted beyond the current tier's need, e.g. 15 tickets, a current
                // need of 10 and a next need of 20 show 5/20 with a bar width of 164.
                if ((float)(DataMgr.Ticket.Value - (decimal)makeup.item_need) < zhongjian.item_need)
                {
                    string aaa = string.Format(GameHelper.getDesByKey("makeup_2"), zhongjian.item_need);
                    ui.com_ch.ch_text.text = aaa;
                    ui.com_ch.progress.width = 656 * ((float)(DataMgr.Ticket.Value - (decimal)makeup.item_need) / zhongjian.item_need);
                    ui.com_ch.progress_text.text = GameHelper.Get102Str(DataMgr.Ticket.Value - (decimal)makeup.item_need) + "/" + GameHelper.Get102Str((decimal)zhongjian.item_need);
                }
                else if (makeupTaskData.videoCount < zhongjian.ad_need)
                {
                    string aaa = string.Format(GameHelper.getDesByKey("makeup_1"), zhongjian.ad_need);
                    ui.com_ch.ch_text.text = aaa;
                    if (makeupTaskData.videoCount > zhongjian.ad_need)
                    {
                        ui.com_ch.progress.width = 656;
                        ui.com_ch.progress_text.text = zhongjian.ad_need + "/" + zhongjian.ad_need;
                    }
                    else
                    {
                        ui.com_ch.progress.width = 656 * ((float)makeupTaskData.videoCount / zhongjian.ad_need);
                        ui.com_ch.progress_text.text = makeupTaskData.videoCount + "/" + zhongjian.ad_need;
                    }

                }
                else if (GameHelper.GetLevel() <= zhongjian.levels_need)
                {
                    string aaa = string.Format(GameHelper.getDesByKey("makeup_3"), zhongjian.levels_need);
                    ui.com_ch.ch_text.text = aaa;
                    ui.com_ch.progress.width = 656f * (GameHelper.GetLevel() - 1) / zhongjian.levels_need;
                    ui.com_ch.progress_text.text = (GameHelper.GetLevel() - 1) + "/" + zhongjian.levels_need;
                }
                else
                {
                    string aaa = string.Format(GameHelper.getDesByKey("makeup_3"), zhongjian.levels_need);
                    ui.com_ch.ch_text.text = aaa;
                    ui.com_ch.progress.width = 656f * (GameHelper.GetLevel() - 1) / zhongjian.levels_need;
                    // Past the level need, the bar is full and both sides of the text show the
                    // need.
                    if (GameHelper.GetLevel() > zhongjian.levels_need)
                    {
                        ui.com_ch.progress.width = 656;
                        ui.com_ch.progress_text.text = zhongjian.levels_need + "/" + zhongjian.levels_need;
                    }
                    else {
                        ui.com_ch.progress.width = 590f * (GameHelper.GetLevel() - 1) / zhongjian.levels_need;
                        ui.com_ch.progress_text.text = (GameHelper.GetLevel() - 1) + "/" + zhongjian.levels_need;
                    }
                }
                
            }
            // The wheel runs only when there is a boost array and the gift switch is on; t0 ending
            // calls Scroll, and t1 ending advances the btn_mult preview.
            if (successData_.boost_array != null && GameHelper.IsGiftSwitch())
            {
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.Play(Scroll);
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t1.Play(() =>
                {
                    rate_idnex += 1;
                    // The preview is ch_number times the current boost, e.g. 0.5 * 3 gives 1.5,
                    // formatted by getChString.
                    ui.btn_mult.title = "(" + GameHelper.getChString((decimal)successData_.ch_number * (decimal)(successData_.boost_array[rate_idnex % successData_.boost_array.Length])) + ")";
                });
                // Reads boost_array[3] without wrapping, so the array needs at least four entries
                // here.
                ui.btn_mult.title = "(" + GameHelper.getChString((decimal)successData_.ch_number * (decimal)(successData_.boost_array[rate_idnex])) + ")";
                list_1 = new List<FGUI.LG_Common.item_wheel>() { (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_0, (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_1, (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_2, (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_3, (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_4, (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_5, (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_6, (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_7 };
                for (int i = 0; i < list_1.Count; i += 1)
                {
                    // Slots cycle through three style states and take boost_array entries in
                    // order, wrapping at the array length.
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + (successData_.boost_array[(i) % successData_.boost_array.Length]);
                }
            }
        }

        /// <summary>
        /// Speeds t0 up to time scale 5 and switches Scroll into its slowing mode; the payout
        /// happens in Scroll.
        /// </summary>
        private void StartScroll()
        {
            (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale = (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale = 5;
            scroll_type = 2;
        }

        /// <summary>
        /// Called each time t0 ends. It shifts the window by one, e.g. a five-entry array at
        /// scroll_number 1 gives indexes 1, 2, 3, 4, 0, 1, 2, 3. It then replays t1 and t0 so it
        /// runs again.
        /// </summary>
        void Scroll()
        {
            if (scroll_type == 1)
            {
                scroll_number += 1;
                rate_list.Clear();
                for (int i = 0; i < 8; i += 1)
                {
                    rate_list.Add(successData_.boost_array[(scroll_number + i) % successData_.boost_array.Length]);
                }
                for (int i = 0; i < list_1.Count; i += 1)
                {
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + rate_list[i];
                }
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t1.Play(() =>
                {
                    rate_idnex += 1;
                    ui.btn_mult.title = "(" + GameHelper.getChString((decimal)successData_.ch_number * (decimal)(successData_.boost_array[rate_idnex % successData_.boost_array.Length])) + ")";
                });
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.Play(Scroll);

            }
            else
            {
                scroll_number += 1;
                rate_list.Clear();
                for (int i = 0; i < 8; i += 1)
                {
                    rate_list.Add(successData_.boost_array[(scroll_number + i) % successData_.boost_array.Length]);
                }
                // Stops once the speed is below 2.2 and slot 4, as left by the previous pass,
                // shows the target rate. Starting from 5 and taking 0.3 off per pass, the first
                // value under 2.2 is about 2.0, after ten passes.
                if ((ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale < 2.2 && list_1[4].text_rate.text == "X" + successData_.rate)
                {
                    // Pays ch_number * rate, asks for the makeup data to refresh, and counts one
                    // used free claim against FreeClaims. Returning without replaying t0 stops the
                    // wheel.
                    float award = successData_.ch_number * successData_.rate;
                    if (GameHelper.IsGiftSwitch())
                    {
                        GetReward(award);
                    }
                    else
                    {
                        GetReward(award);
                    }
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshMakeupData, null);
                    SaveData.GetSaveObject().LargeRewardNum += 1;
                    SaveData.SaveDataFunc();
                    return;
                }

                for (int i = 0; i < list_1.Count; i += 1)
                {
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + rate_list[i];
                    Debug.Log((ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale);
                }
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t1.Play(() =>
                {
                    rate_idnex += 1;
                    ui.btn_mult.title = "(" + GameHelper.getChString((decimal)successData_.ch_number * (decimal)(successData_.boost_array[rate_idnex % successData_.boost_array.Length])) + ")";
                });
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.Play(Scroll);
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale = (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale - 0.3f;

            }

        }
    }
}

/*
 * Runs a popup for a savings pot that leads the player from a growing balance through a staged
 * claim flow. OnOpenBefore takes the last entry of the saved history as the current task and
 * starts the pot animation. It then hooks three handlers onto HallManager's per-second event and
 * calls InitView. InitView picks a page of the `type` controller from the task's needShowAni flag
 * and its status: pot, account form, account check, confirm, ad task, queue, coupon list or coupon
 * code. Button handlers change the status, save and call InitView again, so every page change goes
 * through it. OnClose unhooks the handlers, stops the delayed redraw and runs the callback the FX
 * manager handed back.
 */
using System;
using System.Collections.Generic;
using DontConfuse;
using FairyGUI;
using PrivoVel.NetKit;
using PrivoVel;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GartaZa;
using DG.Tweening;
using System.Linq;
using FGUI.tixian;
using FGUI.ZM_Common_01;
namespace GartaZa
{
    public class SaveingPotUI : BaseUI
    {
        private SaveingPotUICtrl ctrl;
        private SaveingPotModel model;
        private com_saveingpot ui;
        /// <summary>
        /// The history entry being shown. It starts as the newest entry, is swapped when a tier tab
        /// is clicked, and is re-read after the third tier is paid out.
        /// </summary>
        private SaveingPotClass makeupTaskData;
        private SkeletonAnimation ske_pot;
        /// <summary>
        /// Seconds between watch-button ads. The 120 here is replaced by WwalaccelerationCD from
        /// the common config in OnOpenBefore.
        /// </summary>
        public int ad_cool_down = 120;
        /// <summary>
        /// Filled through the ref argument of FXManager.SetFx when the pot animation is created,
        /// and invoked in OnClose.
        /// </summary>
        private Action closeCallback;
        /// <summary>
        /// Zero-based tier index, always tableId minus one of the shown task.
        /// </summary>
        public int now_selectindex;
        /// <summary>
        /// Counted up once per second by updateSpeedCD. BroadCast only scrolls when it is divisible
        /// by 3. Starting at 1, the immediate call in OnOpenBefore makes it 2, so the first scroll
        /// happens on the next tick.
        /// </summary>
        private int broadtime = 1;
        private List<string> config_name_list = exBrPoolModel2.config_name_list;

        private List<string> config_money_list = exBrPoolModel2.config_money_list;

        /// <summary>
        /// Name and amount pairs behind the four ticker lines. InitBroadCast fills four, and each
        /// BroadCast removes one and adds one, so the count stays at four.
        /// </summary>
        private List<string[]> broad_list = new List<string[]>();

        /// <summary>
        /// The four ticker text fields, matched by index to broad_list.
        /// </summary>
        private List<GTextField> text_list = new List<GTextField>();

        /// <summary>
        /// Single delayed redraw scheduled when the pot is full. It is only created while this
        /// field is null, and OnClose kills it and clears it.
        /// </summary>
        private Tween fullPotRedraw;
        public SaveingPotUI(SaveingPotUICtrl ctrl) : base(ctrl)
        {
            uiName = "SaveingPotUI";
            this.ctrl = ctrl;
        }

        /// <summary>
        /// Opens on the popup layer behind a mask, with no open or close animation.
        /// </summary>
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "tixian";
            uiInfo.assetName = "com_saveingpot";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {

        }

        /// <summary>
        /// Undoes what OnOpenBefore set up: arrow touch is dispatched as true again, and the ad
        /// exchange manager started on open is destroyed.
        /// </summary>
        protected override void OnClose()
        {
            GameDispatcher.Instance.Dispatch(GameMsg.StopArrowTouch, true);

            AdExchangeManager.Instance.Destroy();
            // All three per-second handlers are removed here. Otherwise they would keep writing to
            // this view's widgets after it closes.
            HallManager.Instance.UpdateSecondEvent -= updateSpeedCD;
            HallManager.Instance.UpdateSecondEvent -= Update;
            HallManager.Instance.UpdateSecondEvent -= upLvWatchAdsBtn;
            // Kills a pending delayed InitView so it cannot redraw a closed view.
            if (fullPotRedraw != null && fullPotRedraw.IsActive())
            {
                fullPotRedraw.Kill();
            }
            fullPotRedraw = null;
            closeCallback?.Invoke();
            DontConfuse.WebviewManager.Instance.SetDarkThough(true);
            // Tells other listeners to refresh their savings pot state once the popup is gone.
            GameDispatcher.Instance.Dispatch(GameMsg.RefreshSaveingPot, null);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_saveingpot;
        }

        /// <summary>
        /// Runs the whole setup. Order matters: the task must be chosen before InitView, and the
        /// ticker texts must exist before BroadCast first plays.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            GameDispatcher.Instance.Dispatch(GameMsg.StopArrowTouch, false);
            // On devices with a safe-area inset, the content group is moved down by that offset.
            if (UnityEngine.Screen.safeArea.y != 0)
            {
                ui.group_.y += UnityEngine.Screen.safeArea.y;
            }
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.BuygoldUI_Close, null);
            // Called before the newest history entry is read, so whatever it updates is in place
            // first.
            SaveingPotHelper.TestingClearTime();
            // The history must be non-empty here; with no entries the index would be -1 and the
            // lookup would throw.
            makeupTaskData = SaveData.GetSaveObject().saveingpot_history[SaveData.GetSaveObject().saveingpot_history.Count - 1];
            makeupTaskData.H5Time = 100000000f;
            // SetFx returns the spawned Spine skeleton and writes its cleanup action into
            // closeCallback.
            ske_pot = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.ani_potparent, Fx_Type.fx_saving, ref closeCallback);
            ske_pot.state.SetAnimation(0, "edie", true);
            ui.btn_close.SetClick(() => { CtrlCloseUI(); });
            InitView();
            // The pot icon on the watch button only shows when the gift switch is on and
            // PiggyBankSwitch is 1.
            if (GameHelper.IsGiftSwitch() && ConfigSystem.GetCommonConf().PiggyBankSwitch == 1)
            {
                ui.btn_watch.GetChild("img_saveingpot").visible = true;
            }
            ui.btn_watch.SetClick(WatchBtnClick);
            // Hooks the make-up ad to the task page's watch button, with an empty completion
            // action, before the manager is started.
            AdExchangeManager.Instance.SetWatchAd("SavingPotMakeupAd", ui.btn_task_watch as btn_watchAd, () => { });
            AdExchangeManager.Instance.Start();
            ui.text_rate1.text = GameHelper.GetExchangeRateVo().Payicon + " 1";
            ui.text_rate.text = GameHelper.GetExchangeRateVo().Payicon + " 1";
            // Overwrites the default cooldown before updateSpeedCD first reads it.
            ad_cool_down = ConfigSystem.GetCommonConf().WwalaccelerationCD;
            HallManager.Instance.UpdateSecondEvent += updateSpeedCD;
            HallManager.Instance.UpdateSecondEvent += Update;
            // Called once right away so the cooldown display is correct without waiting a second.
            // This also moves broadtime to 2, so no scroll plays before InitBroadCast has filled
            // the lists.
            updateSpeedCD();
            InitBroadCast();
            // Subscribed here and called at once. The handler removes itself when the make-up
            // cooldown has run out.
            HallManager.Instance.UpdateSecondEvent += upLvWatchAdsBtn;
            upLvWatchAdsBtn();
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
        }

        protected override void RemoveListener()
        {
        }



        /// <summary>
        /// Hooked to the per-second event. While the ad task page (index 4) is showing, it rebuilds
        /// that page so the watched-ad count and confirm button follow the saved videoCount.
        /// </summary>
        void Update()
        {
            if (ui.type.selectedIndex == 4)
            {
                OnTask();
            }
        }
        /// <summary>
        /// Central redraw called after nearly every state change. It fills the shared header and
        /// tier tabs, then either shows the pot page or hands off to the page for the task's
        /// status.
        /// </summary>
        private void InitView()
        {
            Makeup_2 data = MakeupModel_2.GetData(makeupTaskData.tableId);
            ui.text_ad.text = string.Format(GameHelper.getDesByKey("saving_pot_5"), SaveingPotHelper.getChNumber(data.ADIncrease));
            string text = string.Format(GameHelper.getDesByKey("saving_pot_2"), data.PayIncrease);
            ui.text_pay.text = text;
            initTop();
            CommonHelper.SetActive(ske_pot, false);
            // Fills the lost-amount text from the current pot balance.
            string arg = string.Format("{0:N}", SaveingPotHelper.getChNumber(SaveData.GetSaveObject().saveingpot_ch));
            ui.text_lose.SetVar("num", arg).FlushVars();
            // needShowAni marks a task still in the pot-filling stage. In that stage the pot page
            // (index 0) is shown with progress toward the task amount.
            if (makeupTaskData.needShowAni == true)
            {
                ui.type.selectedIndex = 0;
                ui.text_chprogress.text = SaveingPotHelper.getChNumber(SaveData.GetSaveObject().saveingpot_ch) + "/" + SaveingPotHelper.getChNumber(makeupTaskData.amount);
                ui.progress_ch.value = SaveData.GetSaveObject().saveingpot_ch / makeupTaskData.amount * 100;
                CommonHelper.SetActive(ske_pot, true);
                // Pot not yet full: the button offers a rewarded ad. On success it sets an
                // absolute cooldown deadline and redraws. It also re-hooks upLvWatchAdsBtn, which
                // clears the countdown once the deadline passes.
                if (SaveData.GetSaveObject().saveingpot_ch < makeupTaskData.amount)
                {
                    //未完成状态
                    (ui.btn_ch as btn_watchAd).watch.text = Language.GetContentParams("go");
                    (ui.btn_ch as btn_watchAd).buy_state.selectedIndex = 0;
                    ui.btn_ch.SetClick(() => { });
                    ui.btn_ch.SetClick(() =>
                    {
                        GameHelper.ShowVideoAd("SaveingPotAd", (isSuccess) =>
                        {
                            if (isSuccess == true)
                            {
                                // The deadline is in the same seconds as GetNowTime. For example,
                                // now 1000 and exchangeCD 600 give 1600, and the button shows a
                                // countdown until then.
                                int time = Convert.ToInt32(GameHelper.GetNowTime());
                                SaveData.GetSaveObject()._watch_ad_cd = time + GameHelper.GetCommonModel().exchangeCD;
                                btn_watchAd btn = ui.btn_ch as btn_watchAd;
                                btn.enabled = false;
                                btn.can_buy.selectedIndex = 1;
                                btn.btn_text.text = CommonHelper.TimeFormat(SaveData.GetSaveObject()._watch_ad_cd - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Hour);
                                InitView();
                                HallManager.Instance.UpdateSecondEvent += upLvWatchAdsBtn;
                            }
                        });
                    });
                }
                else
                {
                    //已完成状态
                    btn_watchAd watchAd = ui.btn_ch as btn_watchAd;
                    watchAd.enabled = true;
                    watchAd.buy_state.selectedIndex = 1;
                    watchAd.can_buy.selectedIndex = 0;
                    watchAd.title = Language.GetContentParams("get_card");
                    watchAd.SetClick(() => { });
                    watchAd.SetClick(() =>
                    {
                        makeupTaskData.needShowAni = false;
                        SaveData.SaveDataFunc();
                        InitView();
                    });
                    // No ad cooldown is needed in the full state, so the per-second countdown is
                    // detached.
                    HallManager.Instance.UpdateSecondEvent -= upLvWatchAdsBtn;
                    // One redraw 0.1 seconds later is scheduled here, and only if none is pending.
                    if (fullPotRedraw == null)
                    {
                        fullPotRedraw = DOVirtual.DelayedCall(0.1f, InitView);
                    }
                }

                // Compares against the balance seen last time. A rise counts the number up over
                // one second and plays "getcash" once before going back to the "edie" loop. With
                // no rise, the value is set directly.
                if (SaveData.GetSaveObject().saveingpot_ch > SaveData.GetSaveObject().last_saveingpot_ch)
                {
                    DOVirtual.Float(SaveData.GetSaveObject().last_saveingpot_ch, SaveData.GetSaveObject().saveingpot_ch, 1, (value)=>{
                        ui.text_nowch.text = GameHelper.Get102Str((decimal)value);
                    });
                    ske_pot.state.SetAnimation(0, "getcash", false).Complete += delegate (TrackEntry a) { ske_pot.state.SetAnimation(0, "edie", true); };
                }
                else
                {
                    ui.text_nowch.text = GameHelper.Get102Str((decimal)SaveData.GetSaveObject().saveingpot_ch);

                }
                // Records the current balance as seen and saves it, so the count-up only plays for
                // money added since the last view.
                SaveData.GetSaveObject().last_saveingpot_ch = SaveData.GetSaveObject().saveingpot_ch;
                SaveData.SaveDataFunc();
            }
            else
            {
                // Task has left the pot stage. A fresh task with no stored account opens the
                // account form; a fresh task with an account goes straight to confirmation.
                if (makeupTaskData.status == SaveingPotTaskStatus.InitStatus)
                {
                    if (DataMgr.ExchangeAccount.Value == null)
                    {
                        Debug.Log("enter");
                        OnEnter();
                    }
                    else
                    {
                        OnConfirm();
                    }
                }
                else if (makeupTaskData.status == SaveingPotTaskStatus.Task)
                {
                    OnTask();
                }
                else if (makeupTaskData.status == SaveingPotTaskStatus.Inline)
                {
                    OnInline();
                    Debug.Log("inline");
                }
                else if (makeupTaskData.status == SaveingPotTaskStatus.ticket)
                {
                    onTicket();
                }
                else if (makeupTaskData.status == SaveingPotTaskStatus.code)
                {
                    onCode();
                }
            }
        }
        /// <summary>
        /// The cooldown is stored in PlayerPrefs as the time of the last watched ad. For example, a
        /// last watch at 5000 with ad_cool_down 120 rejects clicks until the current time is past
        /// 5120.
        /// </summary>
        private void WatchBtnClick()
        {
            if (GameHelper.GetNowTime() <= PlayerPrefs.GetInt("speed_ad_cool_times_pot", 0) + ad_cool_down)
            {
                Debug.Log("not click");
                return;
            }
            GameHelper.ShowVideoAd("reward_OpeningDollarBills", (isSuccess) =>
            {
                if (isSuccess == true)
                {
                    ui.btn_watch.enabled = false;
                    int time = Convert.ToInt32(GameHelper.GetNowTime());
                    // Recording the watch time is what starts the countdown that updateSpeedCD
                    // shows on the button.
                    PlayerPrefs.SetInt("speed_ad_cool_times_pot", time);
                    InitView();
                }
            });
        }

        /// <summary>
        /// Per-second handler. It advances the ticker, updates the pot's remaining time, redraws
        /// when TestingClearTime reports true, and refreshes the watch button's cooldown display.
        /// </summary>
        private void updateSpeedCD()
        {
            broadtime++;
            BroadCast();
            if (makeupTaskData.needShowAni == true)
            {
                // Remaining time is clear_time minus now, formatted in days. It is only shown
                // while the task is in the pot stage.
                ui.text_remaintime.text = CommonHelper.TimeFormat((int)makeupTaskData.clear_time - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Day);
            }
            if (SaveingPotHelper.TestingClearTime() == true)
            {
                InitView();
            }
            int time1 = PlayerPrefs.GetInt("speed_ad_cool_times_pot", 0);
            // While inside the cooldown window, the button is disabled and shows the seconds left.
            // For example, a last watch at 5000, cooldown 120 and now 5050 show 70.
            if (GameHelper.GetNowTime() < time1 + ad_cool_down)
            {
                ui.btn_watch.enabled = false;
                ui.btn_watch.show_cd.selectedIndex = 1;
                ui.btn_watch.text_cd.text = CommonHelper.TimeFormat(time1 + ad_cool_down - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Hour);
            }
            else
            {
                ui.btn_watch.enabled = true;
                ui.btn_watch.show_cd.selectedIndex = 0;
            }
        }

        /// <summary>
        /// Per-second handler for the make-up ad button's cooldown. While the saved deadline is
        /// ahead it shows the countdown; once passed it unhooks itself, re-enables the button and
        /// redraws.
        /// </summary>
        private void upLvWatchAdsBtn()
        {
            int beforetime = SaveData.GetSaveObject()._watch_ad_cd;
            btn_watchAd btn = ui.btn_ch as btn_watchAd;
            // The pot icon is hidden first and only shown again after the cooldown, under the same
            // switch check used on open.
            btn.img_saveingpot.visible = false;
            if (GameHelper.GetNowTime() < beforetime)
            {

                btn.enabled = false;
      
                btn.can_buy.selectedIndex = 1;
                btn.btn_text.text = CommonHelper.TimeFormat(beforetime - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Hour);
            }
            else
            {

                HallManager.Instance.UpdateSecondEvent -= upLvWatchAdsBtn;

                btn.enabled = true;
                btn.can_buy.selectedIndex = 0;
                if (GameHelper.IsGiftSwitch() && ConfigSystem.GetCommonConf().PiggyBankSwitch == 1)
                {
                    btn.img_saveingpot.visible = true;
                }
                InitView();
            }
        }

        /// <summary>
        /// Shows the queue page (index 5). CheckActive runs before RefreshRecordData because the
        /// counter it bumps decides whether time-based queue reduction applies.
        /// </summary>
        private void OnInline()
        {
            CheckBtnWatchStatus();
            ui.type.selectedIndex = 5;
            CheckActive(makeupTaskData.tableId);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshMakeupData, null);
            RefreshRecordData();
        }

        /// <summary>
        /// Fills the queue page from the task's inlineNum and the config row's limits. It also
        /// applies the time-based reduction of inlineNum.
        /// </summary>
        private void RefreshRecordData()
        {
            SaveingPotClass data = makeupTaskData;

            // A queue position of 1 or less means the task has reached the front.
            if (data.inlineNum <= 1)
            {
                // In RD exchange mode the OK button moves the task to the coupon stage. Otherwise
                // page 6 shows the payout hint and stored account, and confirm just closes.
                if (GameHelper.isRDExchangeMode())
                {
                    ui.cont_confirm.selectedIndex = 0;
                    ui.btn_inline_ok.SetClick(() =>
                    {
                            makeupTaskData.SetStatus(SaveingPotTaskStatus.ticket);
                            SaveData.SaveDataFunc();
                            InitView();
                    });
                }
                else
                {
                    ui.cont_confirm.selectedIndex = 0;
                    ui.type.selectedIndex = 6;
                    ui.text_payhint.text = Language.GetContentParams("saveingpot_get",makeupTaskData.amountStr);
                    ui.text_query.text = DataMgr.ExchangeAccount.Value;

                    ui.btn_confirm.SetClick(() =>
                    {
                        this.CtrlCloseUI();
                    });
                }
            }
            else
            {
                ui.cont_confirm.selectedIndex = 1;
            }

            com_rank rank = ui.com_newRecord.com_rank;
            rank.lab_title_des.text = GameHelper.getDesByKey("saving_pot_3");
            rank.lab_rank_tips.text = GameHelper.getDesByKey("saving_pot_4");

            // Without a matching config row the rank rows are left as they are.
            var vo = ConfigSystem.GetConfig<Makeup_2>().FirstOrDefault(rd => rd.id == data.tableId);
            if (vo == null)
                return;
            // Ad row: once the ad limit is used up it shows how many were watched and hides the
            // watch button. Otherwise it shows how far one ad moves the queue.
            if (vo.AD_Limit_times <= data.WatchVideoSpeedNum)
            {
                ui.btn_watch.enabled = false;
                ui.btn_watch.visible = false;
                rank.content1.selectedIndex = 1;
                rank.text_rank1.SetVar("rank", data.WatchVideoSpeedNum.ToString()).FlushVars();
            }
            else
            {
                ui.btn_watch.enabled = true;
                ui.btn_watch.visible = true;
                rank.content1.selectedIndex = 0;
                rank.text_rank1.SetVar("rank", vo.AD_Down.ToString()).FlushVars();
            }

            // Login row shows the limit once reached, otherwise the inlineLoginDown range as
            // "low-high".
            if (vo.Login_Limit_times <= data.loginSpeedNum)
            {
                rank.content2.selectedIndex = 1;
                rank.text_rank2.SetVar("rank", vo.Login_Limit_times.ToString()).FlushVars();
            }
            else
            {
                rank.content2.selectedIndex = 0;
                string text = GameHelper.GetCommonModel().inlineLoginDown[0].ToString() + "-" + GameHelper.GetCommonModel().inlineLoginDown[1].ToString();
                rank.text_rank2.SetVar("rank", text).FlushVars();
            }
            // Active-time row: below its limit, each full Active_time minutes of play moves the
            // queue forward by Active_time_Down.
            if (vo.Active_Limit_times <= data.activeSpeedNum)
            {
                rank.content3.selectedIndex = 1;
                rank.text_rank3.SetVar("rank", vo.Active_Limit_times.ToString()).FlushVars();
            }
            else
            {
                rank.content3.selectedIndex = 0;
                rank.text_rank3.SetVar("time", vo.Active_time.ToString()).FlushVars();
                rank.text_rank3.SetVar("rank", vo.Active_time_Down.ToString()).FlushVars();
                // The reduction only applies from the second time this tier's queue page is shown.
                // On the first showing the clock is just started at the else branch.
                if (CommonHelper.activeTimes_saveingpot.TryGetValue(data.tableId, out int value))
                {
                    if (value > 1)
                    {
                        // activeMinute holds a Time.time value in seconds. For example,
                        // activeMinute 100, Time.time 1000 and Active_time 5 give 900/60/5 = 3
                        // periods; with Active_time_Down 2 that is a reduction of 6.
                        int times = ((int)Time.time - data.activeMinute) / 60 / vo.Active_time;
                        if (times > 0)
                        {
                            // Resets the clock only when at least one whole period passed, so
                            // partial periods carry over.
                            data.activeMinute = (int)Time.time;

                            int downMul = times * vo.Active_time_Down;
                            // A count already over the limit is pulled back to it without touching
                            // inlineNum.
                            if (data.activeSpeedNum > vo.Active_Limit_times)
                            {
                                data.activeSpeedNum = vo.Active_Limit_times;

                            }
                            else
                            {
                                // Reduction is capped at what the limit allows. For example,
                                // activeSpeedNum 8, limit 10 and downMul 6 shrink downMul to 2, so
                                // inlineNum drops by 2.
                                if (data.activeSpeedNum + downMul > vo.Active_Limit_times)
                                {
                                    downMul = vo.Active_Limit_times - data.activeSpeedNum;
                                }

                                data.activeSpeedNum += downMul;
                                data.inlineNum -= downMul;
                            }
                            // The queue position never falls below inlineMin from the common
                            // config.
                            if (data.inlineNum < GameHelper.GetCommonModel().inlineMin)
                            {
                                data.inlineNum = GameHelper.GetCommonModel().inlineMin;
                            }
                        }
                    }
                    else
                    {
                        data.activeMinute = (int)Time.time;
                    }

                }
            }
            rank.text_ranks.text = data.inlineNum.ToString();

        }

        /// <summary>
        /// Shows the coupon page (index 7). Existing coupons are re-sorted; if there are none, they
        /// are built once from the tier's item_need and saved.
        /// </summary>
        private void onTicket()
        {
            Makeup_2 vo = MakeupModel_2.GetData(makeupTaskData.tableId);
            ui.type.selectedIndex = 7;
            if (makeupTaskData.rdData != null && makeupTaskData.rdData.Count > 0)
            {
                // Unclaimed coupons come first, and within each group the larger coupon_mount
                // comes first.
                makeupTaskData.rdData.Sort((SaveingPotRdData a, SaveingPotRdData b) =>
                {
                    if (a.isClaimed != b.isClaimed)
                    {
                        return a.isClaimed ? 1 : -1;
                    }
                    else
                    {
                        return b.coupon_mount.CompareTo(a.coupon_mount);
                    }
                });
            }
            else
            {
                // Greedy split of item_need over the PotExchange values, largest first. For
                // example, 25 with values {10, 5} gives two coupons of 10 and one of 5. Any
                // remainder smaller than the smallest value gets no coupon.
                makeupTaskData.rdData = new List<SaveingPotRdData>();
                int[] pot_arr = ConfigSystem.GetCommonConf().PotExchange;
                Array.Sort(pot_arr, (a, b) => b.CompareTo(a));
                int cash_feeTemp = vo.item_need;
                var arrList = new List<int>();
                for (int i = 0; i < pot_arr.Length; i++)
                {
                    {
                        arrList.Add(cash_feeTemp / pot_arr[i]);
                        cash_feeTemp %= pot_arr[i];
                        // arrList gets exactly one count per denomination, so arrList[i] is the
                        // count for pot_arr[i].
                        for (int j = 0; j < arrList[i]; j++)
                        {
                            SaveingPotRdData rdData = new SaveingPotRdData();
                            rdData.code = GameHelper.GenerateUniqueKey1(vo, i);
                            rdData.coupon_mount = pot_arr[i];
                            rdData.isClaimed = false;
                            makeupTaskData.rdData.Add(rdData);
                        }

                    }
                }
                DataMgr.MakeupTaskHistory.Save();
            }
            // Remaining amount is item_need minus the values of claimed coupons.
            int alreadyItem = 0;
            for (int i = 0; i < makeupTaskData.rdData.Count; i++)
            {
                if (makeupTaskData.rdData[i].isClaimed)
                {
                    alreadyItem += makeupTaskData.rdData[i].coupon_mount;
                }
            }
            ui.lab_mn.text = GameHelper.Get102Str((decimal)(vo.item_need - alreadyItem));
            // The renderer is set before numItems so every row is filled by refreshItem.
            ui.list_kicket.itemRenderer = refreshItem;
            ui.list_kicket.numItems = makeupTaskData.rdData.Count;
        }


        /// <summary>
        /// index follows rdData after the sort in onTicket, so rows match the displayed order.
        /// </summary>
        private void refreshItem(int index, GObject obj)
        {
            com_ticket_item item = (com_ticket_item)obj;
            item.lab_num.text = GameHelper.GetPriceInt(makeupTaskData.rdData[index].coupon_mount);
            if (makeupTaskData.rdData[index].isClaimed)
            {
                item.btn_claim.state.selectedIndex = 1;
                item.btn_claim.title = Language.GetContentParams("claimed");
            }
            else
            {
                item.btn_claim.state.selectedIndex = 0;
                item.btn_claim.title = Language.GetContentParams("claim");
            }
            // Claiming marks the coupon and remembers it as lastRdData, switches to the code page,
            // saves both stores and broadcasts a refresh. The handler is bound for claimed rows
            // too.
            item.btn_claim.SetClick(() =>
            {
                makeupTaskData.SetStatus(SaveingPotTaskStatus.code);
                makeupTaskData.rdData[index].isClaimed = true;
                makeupTaskData.lastRdData = makeupTaskData.rdData[index];
                onCode();
                DataMgr.MakeupTaskHistory.Save();
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshSaveingPot, null);
                SaveData.SaveDataFunc();
            });
        }

        /// <summary>
        /// Shows the code page (index 8) for the last claimed coupon. Without one, it falls back to
        /// the coupon list and resets the status to match.
        /// </summary>
        private void onCode()
        {
            if (makeupTaskData.lastRdData == null)
            {
                ui.type.selectedIndex = 7;
                makeupTaskData.SetStatus(SaveingPotTaskStatus.ticket);
                return;
            }
            ui.type.selectedIndex = 8;
            int alreadyItem = 0;
            for (int i = 0; i < makeupTaskData.rdData.Count; i++)
            {
                if (makeupTaskData.rdData[i].isClaimed)
                {
                    alreadyItem += makeupTaskData.rdData[i].coupon_mount;
                }
            }
            Makeup_2 vo = MakeupModel_2.GetData(makeupTaskData.tableId);
            ui.lab_mn2.text = GameHelper.Get102Str((decimal)(vo.item_need - alreadyItem));
            ui.lab_ticket.text = GameHelper.GetPriceInt(makeupTaskData.lastRdData.coupon_mount);
            ui.lab_code.text = makeupTaskData.lastRdData.code;
            // Going back resets the status to ticket and redraws. onTicket then re-sorts, which
            // moves the claimed coupon down.
            ui.btn_back.SetClick(() =>
            {
                ui.type.selectedIndex = 7;
                makeupTaskData.SetStatus(SaveingPotTaskStatus.ticket);
                InitView();
            });
            ui.btn_copy.SetClick(() =>
            {
                GameHelper.CopyText(ui.lab_code.text);
            });
            // Opens the tier's C_ShopURL through the open_wb control message, then closes this
            // popup.
            ui.btn_contact_us.SetClick(() =>
            {
                SDKOpenConfig sDKOpenConfig = new SDKOpenConfig();
                sDKOpenConfig.normal = false;
                sDKOpenConfig.url = vo.C_ShopURL;
                BaseDispatcher<CtrlDispatcher, uint, object>.Instance.Dispatch(CtrlMsg.open_wb, sDKOpenConfig);
                CtrlCloseUI();
            });
        }

        /// <summary>
        /// Counts how many times each tier's queue page has been opened; the first call stores 1.
        /// RefreshRecordData reads this count.
        /// </summary>
        private void CheckActive(int index)
        {

            if (CommonHelper.activeTimes_saveingpot.TryGetValue(index, out int value))
            {
                value++;

                CommonHelper.activeTimes_saveingpot[index] = value;
            }
            else
            {

                CommonHelper.activeTimes_saveingpot.Add(index, 1);
            }
        }

        /// <summary>
        /// The watch button is enabled only while ads remain under AD_Limit_times and the queue is
        /// above inlineMin. RefreshRecordData runs afterwards and sets enabled again from the ad
        /// limit alone.
        /// </summary>
        private void CheckBtnWatchStatus()
        {
            var data = makeupTaskData;
            if (data == null) return;
            var vo = ConfigSystem.GetConfig<Makeup_2>().FirstOrDefault(rd => rd.id == data.tableId);
            if (vo == null) return;
            bool isEnabled = vo.AD_Limit_times > data.WatchVideoSpeedNum && data.inlineNum > GameHelper.GetCommonModel().inlineMin;
            ui.btn_watch.enabled = isEnabled;
        }

        /// <summary>
        /// Shows the confirm page (index 3) with the payout amount and stored account.
        /// </summary>
        private void OnConfirm()
        {
            ui.type.selectedIndex = 3;
            Makeup_2 vo = MakeupModel_2.GetData(makeupTaskData.tableId);
            if (vo == null) return;
            ui.text_ch.text = GameHelper.Get102Str((decimal)makeupTaskData.amount);
            if (!GameHelper.isRDExchangeMode())
            {
                ui.card_.visible = false;
            }
            ui.text_account.text = DataMgr.ExchangeAccount.Value;
            // Only a pot balance of at least item_need lets confirm advance the task to the ad
            // stage; otherwise confirm just closes.
            if (SaveData.GetSaveObject().saveingpot_ch >= vo.item_need)
            {
                ui.cont_confirm.selectedIndex = 0;
                ui.btn_confirm.SetClick(() =>
                {
                    SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("makupdone", 0, false);
                    makeupTaskData.SetStatus(SaveingPotTaskStatus.Task);
                    SaveData.SaveDataFunc();
                    OnTask();
                });
            }
            else
            {
                ui.cont_confirm.selectedIndex = 1;
                ui.btn_confirm.SetClick(() =>
                {
                    SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("makupdone", 0, false);
                    CtrlCloseUI();
                });
            }
        }

        /// <summary>
        /// Shows the ad task page (index 4). Update calls it every second while that page is up, so
        /// it must stay cheap and repeatable.
        /// </summary>
        private void OnTask()
        {
            Makeup_2 vo = MakeupModel_2.GetData(makeupTaskData.tableId);
            if (vo == null) return;
            ui.type.selectedIndex = 4;
            ui.com_task.text_task.text = Language.GetContentParams("get_card");
            ui.com_task.text_payer.text = Language.GetContentParams("saveingpot_claimed", makeupTaskData.GetAmountStr());
            ui.com_task.text_orderid.text = makeupTaskData.orderID;
            ui.com_task.text_task_title.SetVar("ad", vo.ad_need.ToString()).FlushVars();
            ui.com_task.text_ads.text = string.Format("{0}/{1}", makeupTaskData.videoCount, vo.ad_need);
            // Progress and the confirm button both follow videoCount against ad_need. The button
            // is hidden until the count is reached.
            if (makeupTaskData.videoCount >= vo.ad_need)
            {
                ui.com_task.cont_process.selectedIndex = 1;
                ui.cont_confirm.selectedIndex = 0;
            }
            else
            {
                ui.com_task.cont_process.selectedIndex = 0;
                ui.cont_confirm.selectedIndex = 1;
            }
            if (makeupTaskData.videoCount >= vo.ad_need)
            {
                ui.btn_confirm.state.selectedIndex = 0;
                ui.btn_confirm.visible = true;
                ui.btn_confirm.SetClick(() =>
                {
                    // The count is checked again at click time; if it has dropped below ad_need,
                    // the popup closes instead.
                    if (makeupTaskData.videoCount >= vo.ad_need)
                    {
                        GameHelper.ShowLoading(1f, 2f, () =>
                        {
                            ConsumeSystem.Consume(vo.item, vo.item_need, (isSuccess) =>
                            {
                                makeupTaskData.SetStatus(SaveingPotTaskStatus.Inline);
                                // Queue start: inlineInitNum is drawn from the configured pair,
                                // and inlineNum is drawn between the lower bound and that value,
                                // so it does not exceed inlineInitNum.
                                makeupTaskData.inlineInitNum = CommonHelper.RandomRange(ConfigSystem.GetCommonConf().inlineInitNum[0], ConfigSystem.GetCommonConf().inlineInitNum[1]);
                                makeupTaskData.inlineNum = CommonHelper.RandomRange(ConfigSystem.GetCommonConf().inlineInitNum[0],makeupTaskData.inlineInitNum);
                                makeupTaskData.order_time = GameHelper.GetNowTime();
                                // Deducts the tier's cost from the pot balance after ConsumeSystem
                                // returns.
                                SaveData.GetSaveObject().saveingpot_ch -= vo.item_need;

                                GameDispatcher.Instance.Dispatch(GameMsg.refreshGift, null);
                                SaveingPotHelper.CreatSaveingPotItem();
                                // Sends a tracking event only for tier ids 1 to 3.
                                if (vo.id == 1)
                                {
                                    PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.withdraw_cash1, 1);
                                }
                                else if (vo.id == 2)
                                {
                                    PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.withdraw_cash2, 1);
                                }
                                else if (vo.id == 3)
                                {
                                    PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.withdraw_cash3, 1);
                                }

                                InitView();
                                // The redraw above uses the task just moved to Inline. For the
                                // third tier, the current task is then switched to the newest
                                // history entry.
                                if (vo.id == 3)
                                {
                                    makeupTaskData = SaveData.GetSaveObject().saveingpot_history.Last();
                                }
                            }, true);
                        });
                    }
                    else
                    {
                        CtrlCloseUI();
                    }
                });
            }
            else
            {
                ui.btn_confirm.state.selectedIndex = 1;
                ui.btn_confirm.visible = false;
            }
        }

        /// <summary>
        /// Shows the account form (index 1). Spaces are removed from every field, and each failed
        /// check shows the same tip key with a code from 1 to 4.
        /// </summary>
        private void OnEnter()
        {
            GTextInput enter_input = null;
            enter_input = ui.com_info.enter_email;
            ui.type.selectedIndex = 1;
            ui.btn_confirm.SetClick(() =>
            {
                string account = enter_input.text.Replace(" ", "");
                if (!(account != null && account != ""))
                {

                    GameHelper.ShowTips(Language.GetContentParams("empty_account1", 1), false);
                    return;
                }

                if (!GameHelper.CheckAccountValidly(account))
                {

                    GameHelper.ShowTips(Language.GetContentParams("empty_account1", 2), false);
                    return;
                }
                string fname = ui.com_fname.enter_fname.text.Replace(" ", "");
                if (!GameHelper.CheckNameValidly(fname))
                {
                    GameHelper.ShowTips(Language.GetContentParams("empty_account1", 3), false);
                    return;
                }
                string lname = ui.com_lname.enter_lname.text.Replace(" ", "");
                // The last-name check is skipped when AppConst.isPt() is true.
                if (!GameHelper.CheckNameValidly(lname) && AppConst.isPt() == false)
                {
                    GameHelper.ShowTips(Language.GetContentParams("empty_account1", 4), false);
                    return;
                }
                // Stores the account and name before moving on, so the next InitView sees an
                // account and goes to OnConfirm.
                DataMgr.ExchangeAccount.Value = account;
                DataMgr.ExchangeName.Value = fname + " " + lname;
                DataMgr.short_name = fname;
                DataMgr.long_name = lname;
                showPaypal();
            });
        }

        /// <summary>
        /// Shows the account check page (index 2) with the stored name, account and avatar.
        /// </summary>
        private void showPaypal()
        {
            ui.type.selectedIndex = 2;
            if (makeupTaskData == null)
            {
                return;
            }
            {
                ui.com_pay.text_name.text = DataMgr.ExchangeName.Value;
                ui.com_pay.text_email.text = DataMgr.ExchangeAccount.Value;
                // Changing clears both stored values and goes back to the form.
                ui.com_pay.btn_change.SetClick(() =>
                {
                    DataMgr.ExchangeName.Value = null;
                    DataMgr.ExchangeAccount.Value = null;
                    OnEnter();
                });
                TextureHelper.SetAvatarToLoader(DataMgr.PlayerAvatarId.Value, ui.com_pay.head.GetChild("load_avatar") as GLoader,
                    true);
                // Confirm sends the account and names through PayOutUserInfo with an empty reply
                // handler, tracks the event and redraws.
                ui.btn_confirm.SetClick(() =>
                {
                    NetApi.PayOutUserInfo<OrderState>(DataMgr.ExchangeAccount.Value, DataMgr.short_name, DataMgr.long_name, (succ, order) =>
                    {
                    });

                    PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.WithdrawMessage, 1);
                    InitView();
                });
            }
        }

        /// <summary>
        /// Fills the three tier tabs from the first three config rows and marks each as locked,
        /// earlier or current based on how many history entries exist. Clicking an unlocked tab
        /// switches the shown task.
        /// </summary>
        void initTop()
        {
            List<btn_top> btn_tops = new List<btn_top>() { ui.btn_level0, ui.btn_level1, ui.btn_level2 };
            var data = ConfigSystem.GetConfig<Makeup_2>();
            now_selectindex = makeupTaskData.tableId - 1;
            var saveingpot_history = SaveData.GetSaveObject().saveingpot_history;
            for (int i = 0; i < btn_tops.Count; i++)
            {
                // Shown price is item_need times the exchange rate's Multi.
                btn_tops[i].text_ch.text = data[i].item_need * GameHelper.GetExchangeRateVo().Multi + "" ;
                btn_tops[i].index.selectedIndex = i;
                if (i >= saveingpot_history.Count)
                {
                    //锁状态
                    btn_tops[i].btn_state.selectedIndex = 2;
                    btn_tops[i].text_ch.grayed = true;

                }
                else if (saveingpot_history.Count > i + 1 || saveingpot_history.Count == 3 && saveingpot_history[2].status == SaveingPotTaskStatus.Inline)
                {
                    btn_tops[i].btn_state.selectedIndex = 0;
                }
                else
                {
                    btn_tops[i].btn_state.selectedIndex = 1;

                }

                if (i == now_selectindex)
                {
                    btn_tops[i].img_outline.visible = true;
                }
                else
                {
                    if (i >= saveingpot_history.Count)
                    {
                        btn_tops[i].img_outline.visible = false;
                        btn_tops[i].SetClick(() =>
                        {
                            GameHelper.ShowTips("un_lock", true);

                        });
                    }
                    else
                    {
                        btn_tops[i].img_outline.visible = false;

                        // Copies the loop index so each click handler keeps its own tier.
                        int temp = i;
                        btn_tops[i].SetClick(() =>
                        {
                            // Searches the history from newest to oldest for this tier's id (index
                            // plus one) and shows the newest match.
                            for (int k = saveingpot_history.Count - 1; k >= 0; k--)
                            {
                                Debug.Log(saveingpot_history[k].tableId);
                                Debug.Log(temp + 1);
                                Debug.Log(saveingpot_history[k].tableId == temp + 1);
                                if (saveingpot_history[k].tableId == temp + 1)
                                {
                                    makeupTaskData = saveingpot_history[k];
                                    now_selectindex = temp;
                                    break;
                                }
                            }
                            InitView();
                        });
                    }
                }
            }
        }
        
        /// <summary>
        /// On every third tick, plays the ticker transition. When it ends, drops the oldest pair,
        /// adds a random one and rewrites all four lines in order, so text shifts up one slot.
        /// </summary>
        private void BroadCast()
        {
            if (broadtime % 3 == 0)
            {
                ui.broad.t1.Play(() =>
                {
                    broad_list.RemoveAt(0);
                    int nameIndex = UnityEngine.Random.Range(0, config_name_list.Count);
                    int moneyIndex = UnityEngine.Random.Range(0, config_money_list.Count);
                    //拉一个新条目
                    broad_list.Add(new string[2] { config_name_list[nameIndex], config_money_list[moneyIndex] });
                    for (int i = 0; i < 4; i++)
                    {
                        // RD exchange mode shows an inline package image before the amount;
                        // otherwise a dollar sign is used.
                        if (GameHelper.isRDExchangeMode())
                        {
                            text_list[i].text = Language.GetContent("congratulations") + ",[color=#ad4800][size=36] " + broad_list[i][0] + " [/size][/color]" + Language.GetContent("exchange_success") + "[color=#ad4800]<img src='ui://o9974uc5t9w7c3'/>" + broad_list[i][1] + "[/color]";
                        }
                        else
                        {
                            text_list[i].text = Language.GetContent("congratulations") + ",[color=#ad4800][size=36] " + broad_list[i][0] + " [/size][/color]" + Language.GetContent("exchange_success") + "[color=#ad4800]$" + broad_list[i][1] + "[/color]";
                        }

                    }          
                });
            }
        }
        /// <summary>
        /// Binds the four ticker text fields and fills each with a random name and amount pair.
        /// BroadCast depends on both lists having four entries.
        /// </summary>
        private void InitBroadCast()
        {
            //先生成4个文本
           text_list.Add(ui.broad.rich_text0);
            text_list.Add(ui.broad.rich_text1);
            text_list.Add(ui.broad.rich_text2);
            text_list.Add(ui.broad.rich_text3);

            //生成条目
            for (int i = 0; i < 4; i++)
            {
                int nameIndex = UnityEngine.Random.Range(0, config_name_list.Count);
                int moneyIndex = UnityEngine.Random.Range(0, config_money_list.Count);
                broad_list.Add(new string[2] { config_name_list[nameIndex], config_money_list[moneyIndex] });
                if (GameHelper.isRDExchangeMode())
                {
                    text_list[i].text = Language.GetContent("congratulations") + ",[color=#ad4800][size=36] " + broad_list[i][0] + " [/size][/color]" + Language.GetContent("exchange_success") + " [color=#ad4800]<img src='ui://o9974uc5t9w7c3'/>" + broad_list[i][1] + "[/color]";
                }
                else
                {
                    text_list[i].text = Language.GetContent("congratulations") + ",[color=#ad4800][size=36] " + broad_list[i][0] + " [/size][/color]" + Language.GetContent("exchange_success") + "[color=#ad4800]$" + broad_list[i][1] + "[/color]";
                }
            }
        }
    }
}

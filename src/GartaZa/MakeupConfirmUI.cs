/*
 * Steps one withdrawal order, a MakeupTaskData passed in on open, through a series of stages: cost
 * confirmation, account entry, an ad-watching task, a level gate, a queue with a falling rank, and
 * a coupon list with redeem codes. OnOpenBefore reads the order and settings, subscribes
 * per-second handlers and calls InitView. InitView picks the stage from the order's status and the
 * process mode, then renders it by switching ui.cont_state (0 entry, 1 confirm, 2 task, 3 queue, 4
 * account summary, 5 level, 6 coupons, 7 code). Button handlers change the status, save
 * DataMgr.MakeupTaskHistory and call InitView again, so the order object is the state every stage
 * reads and writes. OnClose removes all four per-second handlers the class can add.
 */
using DG.Tweening;
using FGUI.tixian;
using FGUI.ZM_Common_01;
using FairyGUI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Newtonsoft.Json;
using PrivoVel.NetKit;
using DontConfuse;

namespace GartaZa
{
    /// <summary>
    /// Holds one order at a time in makeupTaskData. Tapping another unlocked tier in initTop swaps
    /// in the newest history entry of that tier, and every later render and handler works on the
    /// swapped object.
    /// </summary>
    public class MakeupConfirmUI : BaseUI
    {
        MakeupConfirmUICtrl ctrl;
        MakeupConfirmModel model;

        /// <summary>
        /// Generated component for com_confirm, cast in OnBind. OnOpenBefore and every stage method
        /// use it without a null check, so they rely on that cast having succeeded.
        /// </summary>
        com_confirm ui;
        /// <summary>
        /// Zero-based tier of the order that opened the popup (tableId - 1). initTop ticks the
        /// tiers below it and locks the tiers above it. Finishing the level or task step on a tier
        /// whose id is not 3 raises it by one, which unlocks the next tier.
        /// </summary>
        int ch_index = 0;
        /// <summary>
        /// Order being shown. InitView returns early when it is null. Most handlers change this
        /// object and then persist it by saving the whole history list.
        /// </summary>
        MakeupTaskData makeupTaskData;
        /// <summary>
        /// Forms part of the PlayerPrefs key for the speed-ad cooldown, so each logged-in account
        /// keeps its own timestamp.
        /// </summary>
        long userUid;
        /// <summary>
        /// Compared against GetNowTime differences, so it is in the same units as that clock.
        /// OnOpenBefore replaces it with WwalaccelerationCD from the common config.
        /// </summary>
        public int ad_cool_down=120; //加速广告冷却
        /// <summary>
        /// Zero-based tier highlighted in the top strip. initTop sets it from the order's tableId,
        /// and it changes when the player taps an unlocked tier.
        /// </summary>
        int now_selectindex = 0;

        /// <summary>
        /// Passes the controller to the base class and also keeps it in a typed field.
        /// </summary>
        public MakeupConfirmUI(MakeupConfirmUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "MakeupConfirmUI";
            this.ctrl = ctrl;
        }
        /// <summary>
        /// Opens on the popup layer with a mask behind it and without open or close animation.
        /// </summary>
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "tixian";
            uiInfo.assetName = "com_confirm";
            uiInfo.layerType = UILayerType.Popup;

            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }
        /// <summary>
        /// Undoes what OnOpenBefore and the ad handlers set up: it re-enables arrow touch, removes
        /// the per-second handlers, lets the main game UI show again and restores the webview's
        /// see-through state. The two ad countdown handlers are removed here whether or not an ad
        /// was watched.
        /// </summary>
        protected override void OnClose()
        {
            GameDispatcher.Instance.Dispatch(GameMsg.StopArrowTouch, true);
            //计时器
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= updateSpeedCD;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= Update;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= upTaskWatchAdsBtn;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= upLvWatchAdsBtn;
            GameHelper.showGameUI = true;

            WebviewManager.Instance.SetDarkThough(true);
            gameDispatcher.Dispatch(GameMsg.MakeUpConfirmUIClosed,null);
            // Two independent rolls. The first passes for 0..49 out of 0..99, and the second
            // passes for 25..49 out of 0..49. Each is about one half, so the record view opens on
            // roughly one close in four.
            if (UnityEngine.Random.Range(0, 100) < 50 && UnityEngine.Random.Range(0, 50) >= 25)
            {
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.RecordViewUI_Open, null);
            }

        }

        protected override void OnBind()
        {
            ui = baseUI as com_confirm;

        }
        /// <summary>
        /// Must run before any other method of the popup. It sets userUid and ad_cool_down, which
        /// updateSpeedCD and WatchBtnClick read. It also casts args to MakeupTaskData and reads its
        /// tableId at once, so a null or wrongly typed argument fails here.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            GameDispatcher.Instance.Dispatch(GameMsg.StopArrowTouch, false);
            // Moves the content group down by the Screen.safeArea vertical offset so it clears the
            // cut-out area of the screen. Nothing changes on devices where that offset is 0.
            if (UnityEngine.Screen.safeArea.y != 0)
            {
                ui.group_.y += UnityEngine.Screen.safeArea.y;
            }
            userUid = GameHelper.GetLoginModel().Uid;
            ad_cool_down = ConfigSystem.GetCommonConf().WwalaccelerationCD;
            // OnConfirm turns this value into minutes and compares it with the tier's task_need.
            // With the value set here, the time condition in OnConfirm is met for any realistic
            // task_need.
            DataMgr.MakeupTaskH5Time.Value = 999999999;
            WebviewManager.Instance.SetDarkThough(false);
            makeupTaskData = args as MakeupTaskData;
            // tableId is 1-based. For example, tableId 2 gives ch_index 1, so in initTop tier 0 is
            // ticked, tier 1 is selected and tier 2 is locked.
            ch_index = makeupTaskData.tableId - 1;
            ui.btn_earn.title = GameHelper.getDesByKey("ch_out_1");

            // The piggy-bank icon on the speed button shows only when the gift switch is on and
            // PiggyBankSwitch equals 1. The same double test guards the icon on the other ad
            // buttons.
            if (GameHelper.IsGiftSwitch() && (int)ConfigSystem.GetCommonConf().PiggyBankSwitch == 1)
            {
                ui.btn_watch.GetChild("img_saveingpot").visible = true;
            }                          
            CommonExpand.SetClick(ui.btn_watch, WatchBtnClick);
            CommonExpand.SetClick(ui.btn_task_watch, taskWatchBtnClick);
            CommonExpand.SetClick(ui.btn_watchad, LvWatchBtnClick);

            // Both handlers run once a second until OnClose removes them. updateSpeedCD refreshes
            // the speed-button cooldown, and Update refreshes the level-stage countdown.
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += updateSpeedCD;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += Update;
            ui.text_chdate3.text=GameHelper.getDesByKey("makeup_11");
            // Called once directly so the speed button already has its correct state before the
            // first tick.
            updateSpeedCD();
            // InitView reads ch_index and makeupTaskData, which are set just above. initButtom
            // uses only the save object and the clock.
            InitView();
            initButtom();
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
        protected override void AddListener(){

        }
        protected override void RemoveListener(){

        }

        /// <summary>
        /// Per-second refresh of the level stage only; it does nothing unless cont_state is 5. In
        /// process mode 1 the countdown texts are hidden and level_state stays 0. Otherwise
        /// level_state is 0 while ch_time is still in the future.
        /// </summary>
        private void Update()
        {
            if (ui.cont_state.selectedIndex == 5) 
            {
                UnityEngine.Debug.Log("???????kkkkkkkkk");
                // Remaining time is ch_time minus now, cast to int. Once the deadline has passed
                // the value is negative, and the expiry branch below then takes over.
                ui.text_leveltime.text = CommonHelper.TimeFormat((int)makeupTaskData.ch_time - Convert.ToInt32(GameHelper.GetNowTime(false)), CountDownType.Hour, "");
                // Process mode 1 means ExchangeProcessMode is 1 in RD exchange mode, or
                // CHProcessMode is 1 otherwise. && binds tighter than ||, so the test reads (RD
                // and exchange mode 1) or (not RD and CH mode 1). InitView and OnTask use the same
                // test.
                if(GameHelper.isRDExchangeMode() && DataMgr.ExchangeProcessMode.Value == 1 ||!GameHelper.isRDExchangeMode() && DataMgr.CHProcessMode.Value == 1)
                {
                    ui.text_leveltime.visible = ui.text_cashneedlv.visible = false;
                    ui.level_state.selectedIndex = 0;
                }
                else
                {
                    if (makeupTaskData.ch_time > GameHelper.GetNowTime(false))
                    {
                        ui.level_state.selectedIndex = 0;
                    }
                    else
                    {
                        // Expired deadline. With ExpiryUnlock 0 the deadline is moved to
                        // BalanceExpired * 3600 after now and saved; for example, BalanceExpired
                        // 24 sets ch_time to now + 86400. With any other ExpiryUnlock value,
                        // level_state switches to 1.
                        if (ConfigSystem.GetCommonConf().ExpiryUnlock == 0)
                        {
                            makeupTaskData.ch_time = GameHelper.GetNowTime(false) + ConfigSystem.GetCommonConf().BalanceExpired * 3600;
                            DataMgr.MakeupTaskHistory.Save();
                        }
                        else
                        {
                            ui.level_state.selectedIndex = 1;
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Re-renders the top strip and then one stage for the current order. Every handler that
        /// changes the order's status calls it, so it must cope with an order in any status.
        /// </summary>
        void InitView(object a=null)
        {
            if (makeupTaskData == null)
                return;
            // Expects at least one history entry, because Value[0] is read when the count is not
            // above 1. The content group is shown when there is more than one order, or when the
            // only order has reached status 2 or above.
            if (DataMgr.MakeupTaskHistory.Value.Count > 1)
            {
                ui.group_.visible = true;
            }
            else if ((int)DataMgr.MakeupTaskHistory.Value[0].status >= 2)
            {
                ui.group_.visible = true;
            }
            initTop();
            // The close button is rebound on every redraw, so it works in every stage.
            CommonExpand.SetClick(ui.btn_close, CtrlCloseUI);
            // Both branches test the same statuses, but in a different order. In process mode 1,
            // Level is checked first, and passing it returns the order to None. In the other mode,
            // Level comes after Task, and passing it spends the cost and moves the order into the
            // queue.
            if(GameHelper.isRDExchangeMode() && DataMgr.ExchangeProcessMode.Value == 1 || !GameHelper.isRDExchangeMode() && DataMgr.CHProcessMode.Value == 1)
            {
                if(makeupTaskData.status == MakeupTaskStatus.Level)
                {
                    Debug.Log("00000000000000000003");
                    ui.cont_state.selectedIndex = 5;
                    Update();
                    // Level requirements come from the tier's config row. lab_ads shows the level
                    // videos watched against ExpiryUnlock, for example 1/3.
                    Makeup data = MakeupModel.GetData(makeupTaskData.tableId);
                    string need_lv_str = string.Format(GameHelper.getDesByKey("makeup_6"), data.levels_need);
                    ui.text_chneedlv.text = need_lv_str;
                    ui.lab_lv_need_des.SetVar("num", ConfigSystem.GetCommonConf().ExpiryUnlock.ToString()).FlushVars();
                    Debug.Log(ConfigSystem.GetCommonConf().ExpiryUnlock);
                    string str = string.Format("{0}/{1}", makeupTaskData.LvVideoCount, ConfigSystem.GetCommonConf().ExpiryUnlock);
                    ui.lab_ads.text = Language.GetContentParams("owner_ad", str);
                    ui.text_nowch.text = DataMgr.Ticket.Value.ToString();
                    ui.text_ch_title.text = Language.GetContentParams("need_lv_text", data.levels_need);

                    if (GameHelper.IsGiftSwitch() && (int)ConfigSystem.GetCommonConf().PiggyBankSwitch == 1)
                    {
                        (ui.btn_watchad.GetChild("img_saveingpot") as GImage).visible = true;
                    }



                    // The test is strictly greater: with levels_need 20, level 20 still shows the
                    // go button and only level 21 passes.
                    if (GameHelper.GetLevel()> data.levels_need)
                    {
                        ui.btn_check_level.title = GameHelper.getDesByKey("ch_out_2");
                        CommonExpand.SetClick(ui.btn_check_level,()=> {
                            // Returning the order to None makes the following InitView show the
                            // confirm stage again.
                            makeupTaskData.SetStatus(MakeupTaskStatus.None);
                            DataMgr.MakeupTaskHistory.Save();
                            InitView();
                        });
                    }
                    else
                    {
                        // Level not reached yet: in both branches the button only closes the
                        // popup.
                        ui.btn_check_level.title = Language.GetContentParams("go");
                        if (SingletonUnity<UIManager>.Instance.IsExistUI("RainPlayUI")){
                            CommonExpand.SetClick(ui.btn_check_level, () => { 
                                CtrlCloseUI();
                            });
                        }
                        else
                        {
                            CommonExpand.SetClick(ui.btn_check_level, () => {
                                CtrlCloseUI();
                            });
                        }

                    }
                }
                else if(makeupTaskData.status == MakeupTaskStatus.None)
                {
                    Debug.Log("0000000000000000000");
                    OnConfirm();
                }
                else if (string.IsNullOrEmpty(makeupTaskData.ExchangeAccount) && !GameHelper.isRDExchangeMode())
                {
                    Debug.Log("00000000000000000001");
                    OnEnter();
                }
                else if (makeupTaskData.status == MakeupTaskStatus.Task)
                {
                    Debug.Log("00000000000000000002");
                    OnTask();
                }

                else if (makeupTaskData.status == MakeupTaskStatus.Inline)
                    OnInline();
                else if (makeupTaskData.status == MakeupTaskStatus.editAccount)
                {
                    Debug.Log("00000000000000000004");
                    OnEnter();

                }
                else if(makeupTaskData.status == MakeupTaskStatus.ticket)
                {
                    onTicket();

                }
                else if (makeupTaskData.status == MakeupTaskStatus.code)
                {
                    onCode();
                }
            }
            else
            {
                // Process mode other than 1. The Level stage here charges the cost itself when the
                // level is reached, instead of sending the order back to None.
                if (makeupTaskData.status == MakeupTaskStatus.None)
                {
                    Debug.Log("0000000000000000000");
                    OnConfirm();
                }
                else if (string.IsNullOrEmpty(makeupTaskData.ExchangeAccount) && !GameHelper.isRDExchangeMode())
                {
                    Debug.Log("00000000000000000001");
                    OnEnter();
                }
                else if (makeupTaskData.status == MakeupTaskStatus.Task)
                {
                    Debug.Log("00000000000000000002");
                    OnTask();
                }
                else if (makeupTaskData.status == MakeupTaskStatus.Level)
                {
                    Debug.Log("00000000000000000003");

                    // Same level-stage rendering as in the mode-1 branch above; only the button
                    // actions below differ.
                    ui.cont_state.selectedIndex = 5;
                    Update();
                    Makeup data = MakeupModel.GetData(makeupTaskData.tableId);
                    string need_lv_str = string.Format(GameHelper.getDesByKey("makeup_6"), data.levels_need);
                    ui.text_chneedlv.text = need_lv_str;
                    ui.lab_lv_need_des.SetVar("num", ConfigSystem.GetCommonConf().ExpiryUnlock.ToString()).FlushVars();
                    Debug.Log(ConfigSystem.GetCommonConf().ExpiryUnlock);
                    string str = string.Format("{0}/{1}", makeupTaskData.LvVideoCount, ConfigSystem.GetCommonConf().ExpiryUnlock);
                    ui.lab_ads.text = Language.GetContentParams("owner_ad", str);
                    ui.text_nowch.text = DataMgr.Ticket.Value.ToString();
                    ui.text_ch_title.text = Language.GetContentParams("need_lv_text", data.levels_need);

                    if (GameHelper.IsGiftSwitch() && (int)ConfigSystem.GetCommonConf().PiggyBankSwitch == 1)
                    {
                        (ui.btn_watchad.GetChild("img_saveingpot") as GImage).visible = true;
                    }


                    if (GameHelper.GetLevel() > data.levels_need)
                    {
                        ui.btn_check_level.title = GameHelper.getDesByKey("ch_out_2");
                        CommonExpand.SetClick(ui.btn_check_level, () =>
                        {     
                            // After the loading overlay, Consume spends item_need of the tier's
                            // item. Its callback moves the order to Inline, rolls the queue size
                            // and position, stamps order_time, saves the history and notifies
                            // Update102 listeners.
                            GameHelper.ShowLoading(1, 2, () => {
                                ConsumeSystem.Consume(data.item, data.item_need, (bool isSuccess) =>
                                {
                                    makeupTaskData.SetStatus(MakeupTaskStatus.Inline);
                                    // The queue size is rolled between the two configured bounds,
                                    // and the starting position between the lower bound and that
                                    // size. For example, bounds [100, 500] might give
                                    // inlineInitNum 320 and then an inlineNum from 100 up to 320.
                                    makeupTaskData.inlineInitNum = CommonHelper.RandomRange(ConfigSystem.GetCommonConf().inlineInitNum[0], ConfigSystem.GetCommonConf().inlineInitNum[1] );
                                    makeupTaskData.inlineNum = CommonHelper.RandomRange(ConfigSystem.GetCommonConf().inlineInitNum[0], makeupTaskData.inlineInitNum);
                                    makeupTaskData.order_time = GameHelper.GetNowTime(false);
                                    DataMgr.MakeupTaskHistory.Save();
                                    GameDispatcher.Instance.Dispatch(GameMsg.Update102);
                                    // Sends the withdrawal tracking event with the tier id 1, 2 or
                                    // 3. Other tier ids send nothing.
                                    if (data.id == 1)
                                    {
                                        TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.WithdrawCash, 1);
                                    }
                                    else if (data.id == 2)
                                    {
                                        TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.WithdrawCash, 2);
                                    }
                                    else if (data.id == 3)
                                    {
                                        TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.WithdrawCash, 3);
                                    }
                                    // Tiers 1 and 2 raise ch_index to unlock the next tier in
                                    // initTop. For tier 3, the order is swapped to the newest
                                    // history entry, but only after InitView has already drawn the
                                    // current one.
                                    if (data.id != 3)
                                        ch_index++;
                                    InitView();
                                    if (data.id == 3)
                                    {
                                        makeupTaskData = DataMgr.MakeupTaskHistory.Value.Last();
                                    }
                                });
                            });
                            // This call runs right away, before the loading callback above. The
                            // callback calls InitView again after it has changed the status.
                            InitView();
                        });
                    }

                    else
                    {
                        ui.btn_check_level.title = Language.GetContentParams("go");
                        // When a RainPlayUI already exists the button only closes the popup.
                        // Otherwise it first dispatches OpenGame and then closes.
                        if (SingletonUnity<UIManager>.Instance.IsExistUI("RainPlayUI"))
                        {
                            CommonExpand.SetClick(ui.btn_check_level, () =>
                            {
                                CtrlCloseUI();
                            });
                        }
                        else
                        {
                            CommonExpand.SetClick(ui.btn_check_level, () =>
                            {
                                GameDispatcher.Instance.Dispatch(GameMsg.OpenGame, null);
                                CtrlCloseUI();
                            });
                        }

                    }
                }
                else if (makeupTaskData.status == MakeupTaskStatus.Inline)
                    OnInline();
                else if (makeupTaskData.status == MakeupTaskStatus.editAccount)
                {
                    Debug.Log("00000000000000000004");
                    OnEnter();

                }
                else if (makeupTaskData.status == MakeupTaskStatus.ticket)
                {
                    onTicket();

                }
                else if(makeupTaskData.status ==MakeupTaskStatus.code)
                {
                    onCode();
                }
            }

        }

        /// <summary>
        /// Builds the three-tier strip from the first three Makeup config rows, so the config needs
        /// at least three rows. Each tier shows its level requirement. Button state 1 marks the
        /// selected tier, state 2 a tier above ch_index (tapping it shows a tip), and state 0 any
        /// other tier, which can be tapped to switch orders.
        /// </summary>
        void initTop()
        {
            // Logs the whole order history as JSON on every redraw.
            Debug.Log(JsonConvert.SerializeObject(DataMgr.MakeupTaskHistory.Value));
            List<level_btn> list = new List<level_btn>() { ui.com_chlevel.btn_0, ui.com_chlevel.btn_1, ui.com_chlevel.btn_2 };

            List<Makeup> makeup_list = ConfigSystem.GetConfig<Makeup>();
            now_selectindex = makeupTaskData.tableId-1;
            for (int i = 0; i < list.Count; i++)
            {          
                list[i].text_level0.text = Language.GetContentParams("need_lv_text", makeup_list[i].levels_need);
                list[i].text_level1.text = Language.GetContentParams("need_lv_text", makeup_list[i].levels_need);
                list[i].text_level2.text = Language.GetContentParams("need_lv_text", makeup_list[i].levels_need);
                // Ticks the tiers strictly below ch_index; for example, ch_index 2 ticks tiers 0
                // and 1.
                if (i < ch_index)
                {
                    list[i].img_check.visible = true;
                }
                else
                {
                    list[i].img_check.visible = false;
                }
                if (i == now_selectindex)
                {
                    list[i].btn_state.selectedIndex = 1;
                }
                else
                {
                    if(i> ch_index)
                    {
                        list[i].btn_state.selectedIndex = 2;
                        // Copies the loop variable for the closure. A C# for-loop variable is
                        // shared by all iterations, so capturing i directly would make every
                        // handler see its final value.
                        int _temp_index = i;
                        CommonExpand.SetClick(list[i], () => {
                            GameHelper.ShowTips(Language.GetContentParams("Complete_tips", makeup_list[_temp_index].levels_need), false);
                        });
                    }      
                    else
                    {
                        list[i].btn_state.selectedIndex = 0;
                        int index = i;
                        CommonExpand.SetClick(list[i], () =>
                        {
                            // Scans the history from the end so that the newest order of that tier
                            // is chosen. If no entry matches, makeupTaskData and the selection
                            // stay the same and InitView just redraws.
                            for (int j = DataMgr.MakeupTaskHistory.Value.Count - 1; j >= 0; j--)
                            {

                                if (DataMgr.MakeupTaskHistory.Value[j].tableId == index + 1)
                                {
                                    makeupTaskData = DataMgr.MakeupTaskHistory.Value[j];
                                    now_selectindex = index;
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
        /// Keeps three display counters in the save data. They reset once per calendar day and grow
        /// in three-hour steps. All three are random values, not read from any order. It then fills
        /// today's date into the footer text.
        /// </summary>
        void initButtom()
        {
           
            int day = DateTime.Now.Day;
            int hour = DateTime.Now.Hour;
            Debug.Log(day);
            // New day: the counters reset to random starting values. Unity's int Random.Range
            // excludes its upper bound, so ch_people is 500..799, ch_people_1 is 20..29, and
            // ch_people_2 is 300, 400 or 500.
            if (day!= SaveData.GetSaveObject().login_day) {
                SaveData.GetSaveObject().login_day =day;
                SaveData.GetSaveObject().login_hour = 0;
                SaveData.GetSaveObject().ch_people = UnityEngine.Random.Range(500,800);
                SaveData.GetSaveObject().ch_people_1= UnityEngine.Random.Range(20, 30);
                SaveData.GetSaveObject().ch_people_2 = UnityEngine.Random.Range(3, 6)*100;
                SaveData.SaveDataFunc();

            }
            // Integer division means growth comes only in whole three-hour steps. From login_hour
            // 0 at hour 7, (7-0)/3 gives 2 steps, so ch_people gains 2 × 8 or 2 × 9. At hour 2
            // nothing grows and the baseline stays, so the hours keep adding up until the gap
            // reaches 3.
            if (hour != SaveData.GetSaveObject().login_hour)
            {
                SaveData.GetSaveObject().ch_people = SaveData.GetSaveObject().ch_people + (hour - SaveData.GetSaveObject().login_hour)/3*UnityEngine.Random.Range(8,10);
                SaveData.GetSaveObject().ch_people_1 = SaveData.GetSaveObject().ch_people_1 + (hour - SaveData.GetSaveObject().login_hour) / 3 * UnityEngine.Random.Range(10, 15);
                SaveData.GetSaveObject().ch_people_2 = SaveData.GetSaveObject().ch_people_2 + (hour - SaveData.GetSaveObject().login_hour) / 3 * UnityEngine.Random.Range(1, 3)*100;
                if (hour - SaveData.GetSaveObject().login_hour >= 3)
                {
                    // The baseline jumps to the current hour, not by whole steps, so hours left
                    // over past the last full step are dropped; from 0 to 7 the baseline becomes 7
                    // after counting only 6 hours.
                    SaveData.GetSaveObject().login_hour = hour;
                }
                
                SaveData.SaveDataFunc();

            }
            ui.text_number0.text= SaveData.GetSaveObject().ch_people.ToString();
            ui.text_number1.text = SaveData.GetSaveObject().ch_people_1.ToString();
            ui.text_number2.text = GameHelper.Get102Str((decimal)SaveData.GetSaveObject().ch_people_2);
            // Fills the date, with month and day not zero-padded, into the {0} placeholder of the
            // text. Once filled, the placeholder is gone, so string.Format leaves the text
            // unchanged on later calls.
            ui.text_chdate.text = string.Format(ui.text_chdate.text, (DateTime.Now.Year.ToString() + "." + (DateTime.Now.Month.ToString()) + "." + DateTime.Now.Day.ToString()));
        }


        /// <summary>
        /// Shows the entry form and wires its submit button. The checks run in order (account,
        /// first name, last name), and any failure shows the same tip and keeps the form open.
        /// </summary>
        void OnEnter()
        {
            GTextInput enter_input = null;
            enter_input = ui.com_info.enter_email;
            ui.cont_state.selectedIndex = 0;
            ui.text_title.text = GameHelper.getDesByKey("makeup_9");
            ui.text_smaill_title.text = GameHelper.getDesByKey("makeup_10");
            CommonExpand.SetClick(ui.btn_tab, () =>
            {
                // Spaces are removed from every field before it is checked, so an input of "a b"
                // is stored as "ab".
                string account = enter_input.text.Replace(" ", "");
                if (account == null || account == "")
                {
                    GameHelper.ShowTips("empty_account", true);
                    return;
                }
                if (!GameHelper.CheckAccountValidly(account))
                {
                    GameHelper.ShowTips("empty_account", true);
                    return;
                }
                string short_name = ui.com_fname.enter_fname.text.Replace(" ", "");
                if (!GameHelper.CheckNameValidly(short_name))
                {
                    GameHelper.ShowTips("empty_account", true);
                    return;
                }
                string long_name = ui.com_lname.enter_lname.text.Replace(" ", "");
                // The last-name check is skipped when AppConst.isPt() is true, so an empty or
                // rejected last name is then accepted.
                if (!GameHelper.CheckNameValidly(long_name)&&AppConst.isPt()==false)
                {
                    GameHelper.ShowTips("empty_account", true);
                    return;
                }

                makeupTaskData.ExchangeAccount = account;
                // ExchangeName joins the two parts with one space, so an empty last name leaves a
                // trailing space.
                makeupTaskData.ExchangeName = short_name + " " + long_name;
                makeupTaskData.short_name = short_name;
                makeupTaskData.long_name = long_name;

                // In RD mode the summary is skipped and the order goes straight to the coupon
                // stage. Otherwise the account is saved while the status stays the same, and the
                // summary's confirm button moves it on.
                if (GameHelper.isRDExchangeMode())
                {
                    makeupTaskData.SetStatus(MakeupTaskStatus.ticket);
                    DataMgr.MakeupTaskHistory.Save();
                    InitView();
                }
                else
                {
                    DataMgr.MakeupTaskHistory.Save();

                    showPaypal();
                }
            });
        }

        /// <summary>
        /// Summary of the entered account (cont_state 4) with the player avatar. Change clears the
        /// name and account and goes back to the entry form; confirm sends the details and moves
        /// the order to Task.
        /// </summary>
        void showPaypal()
        {
            ui.cont_state.selectedIndex = 4;
            if (makeupTaskData == null)
                return;

            ui.com_pay.text_name.text = makeupTaskData.ExchangeName;
            ui.com_pay.text_email.text = makeupTaskData.ExchangeAccount;

            TextureHelper.SetAvatarToLoader(DataMgr.PlayerAvatarId.Value, ui.com_pay.head.GetChild("load_avatar") as GLoader);

            CommonExpand.SetClick(ui.com_pay.btn_change, () =>
            {
                // The fields are cleared only in memory. If InitView runs next, the order goes to
                // OnEnter again because ExchangeAccount is empty.
                makeupTaskData.ExchangeName = null;
                makeupTaskData.ExchangeAccount = null;
                ui.cont_state.selectedIndex = 0;
            });

            CommonExpand.SetClick(ui.btn_confirm, () =>
            {

                // The status changes and the view redraws straight after the request is sent,
                // without waiting for its callback.
                NetApi.PayOutUserInfo<OrderState>(makeupTaskData.ExchangeAccount, makeupTaskData.short_name, makeupTaskData.long_name, (bool isSuccess, OrderState obj) =>
                {
                });
                TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.WithdrawMessage, 1);
                makeupTaskData.SetStatus(MakeupTaskStatus.Task);
                InitView();
            });
        }

        /// <summary>
        /// Cost stage (cont_state 1). It compares the ticket balance with item_need and the H5 time
        /// with task_need. Only when both are met does the earn button take the cost and move the
        /// order to Task; otherwise the button closes the popup.
        /// </summary>
        void OnConfirm()
        {
            ui.cont_state.selectedIndex = 1;
            Makeup data = MakeupModel.GetData(makeupTaskData.tableId);
            if (data == null)
            {
                return;
            }
            ui.text_condi1.text = GameHelper.getChString(data.item_need);
            ui.pb_condi1.max = data.item_need;
            Debug.Log($"DataMgr.Ticket.Value==============={DataMgr.Ticket.Value}");
            ui.text_ch_number.text = DataMgr.Ticket.Value.ToString();
            // The progress bar is clamped at item_need: a balance of 150 against a need of 100
            // shows a full bar and 100/100.
            var item1 = System.Math.Min(DataMgr.Ticket.Value, data.item_need);
            ui.pb_condi1.value = (double)item1;
            var titleObj = ui.pb_condi1.GetChild("title");
            if( titleObj!= null)
                titleObj.text = GameHelper.getChString(item1) + "/" + GameHelper.getChString(data.item_need);
            // Both values are divided by 60 and cut to two decimals through an int cast; for
            // example, 100 gives 1.666…, then 166, then 1.66.
            float time_need = ((int)(data.task_need / 60.0f * 100) / 100.0f);
            float time_1 = ((int)(((float)DataMgr.MakeupTaskH5Time.Value / 60.0f) * 100) / 100.0f);
            if (DataMgr.Ticket.Value >= data.item_need && time_1 >= time_need)
            {
                ui.cont_confirm.selectedIndex = 0;
                CommonExpand.SetClick(ui.btn_earn, () => {
                    SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("makupdone");
                    makeupTaskData.SetStatus(MakeupTaskStatus.Task);
                    DataMgr.MakeupTaskHistory.Save();
                    // The ticket balance is lowered directly here, while the Level and Task paths
                    // spend the cost through ConsumeSystem instead.
                    DataMgr.Ticket.Value -= data.item_need;
                    GameDispatcher.Instance.Dispatch(GameMsg.Update102);
                    InitView();
                    
                });
            }
            else
            {
                ui.cont_confirm.selectedIndex = 1;
                ui.btn_earn.state.selectedIndex = 1;
                CommonExpand.SetClick(ui.btn_earn, () => {
                    CtrlCloseUI();
                });
            }

        }

        /// <summary>
        /// Ad task stage (cont_state 2): shows the order id, the ad count and the amount. Once
        /// videoCount reaches ad_need, the cash-out button moves the order on. In process mode 1 it
        /// spends the cost and goes straight to the queue; otherwise it goes to the level stage
        /// with a deadline.
        /// </summary>
        void OnTask()
        {
            Makeup data = MakeupModel.GetData(makeupTaskData.tableId);
            if (data == null)
            {
                return;
            }
            ui.cont_state.selectedIndex = 2;
            ui.com_task.text_orderid.text = makeupTaskData.orderID;
            ui.com_task.text_task_title.SetVar("ad", data.ad_need + "").FlushVars();
            ui.com_task.text_ads.text = string.Format("{0}/{1}", makeupTaskData.videoCount, data.ad_need);

            ui.com_task.text_payer.SetVar("amt", "$" + makeupTaskData.GetAmountStr()).FlushVars();
            // In RD mode the makeup_12 text is shown as it is. Otherwise the order amount is
            // formatted into it.
            if (GameHelper.isRDExchangeMode())
            {
                ui.com_task.text_task.text = GameHelper.getDesByKey("makeup_12");
            }
            else
            {
                string str = string.Format(GameHelper.getDesByKey("makeup_12"), makeupTaskData.GetAmountStr());
                ui.com_task.text_task.text = str;
            }

            if (makeupTaskData.videoCount >= data.ad_need)
            {
                ui.com_task.cont_process.selectedIndex = 1;
                ui.cont_confirm.selectedIndex = 0;

            }
            else
            {
                ui.com_task.cont_process.selectedIndex = 0;
                ui.cont_confirm.selectedIndex = 1;
            }
            if (makeupTaskData.videoCount >= data.ad_need)
            {
                ui.btn_chout.state.selectedIndex = 0;
                CommonExpand.SetClick(ui.btn_chout, () => {
                    // videoCount is read again when the button is clicked, not only when the
                    // handler is bound.
                    if (makeupTaskData.videoCount >= data.ad_need)
                    {

                        if (GameHelper.isRDExchangeMode() && DataMgr.ExchangeProcessMode.Value == 1 ||
                            !GameHelper.isRDExchangeMode() && DataMgr.CHProcessMode.Value == 1)
                        {
                            GameHelper.ShowLoading(1, 2, () => {
                                ConsumeSystem.Consume(data.item, data.item_need, (bool isSuccess) =>
                                {
                                    makeupTaskData.SetStatus(MakeupTaskStatus.Inline);
                                    makeupTaskData.inlineInitNum = CommonHelper.RandomRange(ConfigSystem.GetCommonConf().inlineInitNum[0], ConfigSystem.GetCommonConf().inlineInitNum[1]);
                                    makeupTaskData.inlineNum = CommonHelper.RandomRange( ConfigSystem.GetCommonConf().inlineInitNum[0], makeupTaskData.inlineInitNum);
                                    makeupTaskData.order_time = GameHelper.GetNowTime(false);
                                    DataMgr.MakeupTaskHistory.Save();
                                    GameDispatcher.Instance.Dispatch(GameMsg.Update102);
                                    if (data.id == 1)
                                    {
                                        TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.WithdrawCash, 1);
                                    }
                                    else if (data.id == 2)
                                    {
                                        TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.WithdrawCash, 2);
                                    }
                                    else if (data.id == 3)
                                    {
                                        TrackKit.SendEvent(ADEventTrack.WithdrawEvent, ADEventTrack.Property.WithdrawCash, 3);
                                    }
                                    if (data.id != 3)
                                        ch_index++;
                                    InitView();
                                    if (data.id == 3)
                                    {
                                        makeupTaskData = DataMgr.MakeupTaskHistory.Value.Last();
                                    }
                                });
                            });
                        }
                        else
                        {
                            makeupTaskData.SetStatus(MakeupTaskStatus.Level);
                            // Deadline for the level stage, read each second by Update: now plus
                            // BalanceExpired * 3600.
                            makeupTaskData.ch_time = GameHelper.GetNowTime(false) + ConfigSystem.GetCommonConf().BalanceExpired * 3600;
                            DataMgr.MakeupTaskHistory.Save();
                            InitView();
                        }



                        return;
                    }

                    CtrlCloseUI();
                });
            }
            else
            {
                ui.btn_chout.state.selectedIndex = 1;
                CommonExpand.SetClick(ui.btn_chout, () => {
                    // Tip text passed as a literal English string, not a language key.
                    GameHelper.ShowTips("The AD viewing task has not been completed.", false);
                });
            }
        }

        /// <summary>
        /// Queue stage (cont_state 3): the query text shows inlineNum out of inlineInitNum.
        /// CheckActive counts this visit for the tier before RefreshRecordData reads that count, so
        /// these two calls must stay in this order.
        /// </summary>
        void OnInline()
        {
            //检查加速按钮的状态
            CheckBtnWatchStatus();
            ui.cont_state.selectedIndex = 3;
            ui.text_payhint.SetVar("account", DataMgr.ExchangeAccount.Value).FlushVars();

            ui.text_query.SetVar("cur", makeupTaskData.inlineNum.ToString()).SetVar("tol", makeupTaskData.inlineInitNum.ToString()).FlushVars();

            CheckActive(makeupTaskData.tableId);
            GameDispatcher.Instance.Dispatch(GameMsg.RefreshMakeupData);
            // In this stage ui.btn_tab only closes the popup; OnEnter binds the same button to
            // account submission.
            CommonExpand.SetClick(ui.btn_tab, CtrlCloseUI);

            RefreshRecordData();
        }

        /// <summary>
        /// Renders the three ways to lower the rank (ads, logins and active time). Each switches to
        /// its done state once its counter reaches the tier's limit. It also applies the
        /// active-time reduction to the order in place.
        /// </summary>
        private void RefreshRecordData()
        {
            var recordData = makeupTaskData;

            // ▶▶ 如果排名已经 <= 1，直接显示「下一步」
            if (recordData.inlineNum <= 1&& GameHelper.isRDExchangeMode())
            {
                ui.cont_confirm.selectedIndex = 0;
                CommonExpand.SetClick(ui.btn_inline_ok, () => {
                    makeupTaskData.SetStatus(MakeupTaskStatus.editAccount);
                    DataMgr.MakeupTaskHistory.Save();
                    InitView();
                });
            }
            else
            {
                ui.cont_confirm.selectedIndex = 1;
            }

            var _com_pr = ui.com_newRecord.com_rank;
            _com_pr.lab_title_des.text = GameHelper.getDesByKey("makeup_7");
            _com_pr.lab_rank_tips.text = GameHelper.getDesByKey("makeup_8");
            var record = ConfigSystem.GetConfig<Makeup>().FirstOrDefault(rd => rd.id == recordData.tableId);
            if (record == null)
                return;

            // Ad reductions used up: the speed button is hidden and the count reached is shown.
            // Otherwise the per-ad drop AD_Down is shown.
            if (record.AD_Limit_times <= recordData.WatchVideoSpeedNum)
            {
                ui.btn_watch.enabled = false;
                ui.btn_watch.visible = false;
                _com_pr.content1.selectedIndex = 1;
                _com_pr.text_rank1.SetVar("rank", recordData.WatchVideoSpeedNum.ToString()).FlushVars();
            }
            else
            {
                ui.btn_watch.enabled = true;
                ui.btn_watch.visible = true;
                _com_pr.content1.selectedIndex = 0;
                _com_pr.text_rank1.SetVar("rank", record.AD_Down.ToString()).FlushVars();
            }

            if(record.Login_Limit_times <= recordData.loginSpeedNum)
            {
                _com_pr.content2.selectedIndex = 1;
                _com_pr.text_rank2.SetVar("rank", record.Login_Limit_times.ToString()).FlushVars();
            }
            else
            {
                _com_pr.content2.selectedIndex = 0;
                // Shows the login drop as a range such as "5-10", built from inlineLoginDown.
                string str = GameHelper.GetCommonModel().inlineLoginDown[0].ToString() + "-" + GameHelper.GetCommonModel().inlineLoginDown[1].ToString();
                _com_pr.text_rank2.SetVar("rank", str).FlushVars();
            }

            if (record.Active_Limit_times <= recordData.activeSpeedNum)
            {
                _com_pr.content3.selectedIndex = 1;
                _com_pr.text_rank3.SetVar("rank", record.Active_Limit_times.ToString()).FlushVars();
            }
            else
            {
                _com_pr.content3.selectedIndex = 0;
                _com_pr.text_rank3.SetVar("time", record.Active_time.ToString()).FlushVars();
                _com_pr.text_rank3.SetVar("rank", record.Active_time_Down.ToString()).FlushVars();

                // activeTimes counts the queue-stage visits per tier in memory, through
                // CheckActive. On the first visit only the baseline activeMinute is stored. From
                // the second visit on, the whole minutes since the baseline are turned into rank
                // drops.
                if (CommonHelper.activeTimes.TryGetValue(recordData.tableId, out var openTimes))
                {
                    Debug.Log($"openTimes ===== {openTimes}, data.tableId=== activeTimes_{recordData.tableId}");
                    if (openTimes > 1)
                    {
                        // Time.time counts seconds since the app started, so the baseline only has
                        // meaning within one run. For example, 700 s elapsed gives min_num 11, and
                        // with Active_time 5 that gives num 2. A baseline larger than Time.time
                        // gives a negative num and no drop.
                        int min_num = ((int)Time.time - recordData.activeMinute) / 60;
                        int num = min_num / record.Active_time;
                        Debug.Log($"min_num=== {min_num} {num} ");

                        if (num > 0)
                        {
                            // The baseline moves to now, so minutes short of a full Active_time
                            // are dropped.
                            recordData.activeMinute = (int)Time.time;
                            var down = num * record.Active_time_Down;
                            // A counter already above the limit is only clamped back to the limit,
                            // without lowering the rank.
                            if (recordData.activeSpeedNum > record.Active_Limit_times)
                            {
                                recordData.activeSpeedNum = record.Active_Limit_times;
                            }
                            else
                            {
                                // The drop is capped at what is left of the limit. For example,
                                // Active_time_Down 3 and num 2 give a drop of 6; with limit 10 and
                                // 7 used, the drop becomes 3, activeSpeedNum becomes 10 and
                                // inlineNum falls by 3.
                                if (recordData.activeSpeedNum + down > record.Active_Limit_times)
                                {
                                    down = record.Active_Limit_times - recordData.activeSpeedNum;
                                }
                                recordData.activeSpeedNum += down;
                                recordData.inlineNum -= down;

                            }
                            Debug.Log($"订单为： {recordData.tableId} 通过活跃时间减少的排名为：{down}");
                            // The rank never goes below inlineMin, however large the drop.
                            if (recordData.inlineNum < GameHelper.GetCommonModel().inlineMin)
                            {
                                recordData.inlineNum = GameHelper.GetCommonModel().inlineMin;
                            }
                        }
                    }
                    else
                    {
                        recordData.activeMinute = (int)Time.time;
                    }
                }
            }  

            // 显示排名
            _com_pr.text_ranks.text = recordData.inlineNum.ToString();
        }
        /// <summary>
        /// Coupon stage (cont_state 6). On the first visit it builds the order's coupon list; on
        /// later visits it sorts the existing list. It then shows the amount not yet claimed and
        /// binds the list.
        /// </summary>
        void onTicket()
        {
            var data = MakeupModel.GetData(makeupTaskData.tableId);
            ui.cont_state.selectedIndex = 6;
            ui.lab_mn.text = ui.lab_mn.text;
            int num = 0;
            if (makeupTaskData.rdData != null && makeupTaskData.rdData.Count > 0)
            {
                // The list is sorted before it is bound, so the row indexes used by refreshItem
                // and its click handler follow the sorted order.
                makeupTaskData.rdData.Sort((a, b) =>
                {
                    if (a.isClaimed != b.isClaimed)
                    {

                        return a.isClaimed ? 1 : -1; // 未领取的排前面
                    }

                    // 再按 coupon_mount 从大到小排序
                    return b.coupon_mount.CompareTo(a.coupon_mount);
                });
            }
            else
            {
                makeupTaskData.rdData = new List<makeupRdData>();
                var exchangeCoupons = ConfigSystem.GetCommonConf().BalanceExchange;

                // Array.Sort changes the array it is given, so the config's BalanceExchange array
                // itself ends up sorted.
                Array.Sort(exchangeCoupons, (a, b) => b.CompareTo(a)); // 大的排前面

                int item_need = data.item_need;

                // 动态计算每种面额需要的数量，不固定每种3个
                List<int> amounts = new List<int>(); // 存储每种面额数量

                // 先计算每种面额的最多可用数量（贪心算法）
                for (int i = 0; i < exchangeCoupons.Length; i++)
                {
                    // Greedy split: denominations {50, 20, 10} with item_need 130 give 2, 1 and 1
                    // coupons (130, then 30, then 10, then 0). A remainder smaller than the
                    // smallest denomination gets no coupon.
                    amounts.Add(item_need / exchangeCoupons[i]);
                    item_need = item_need % exchangeCoupons[i];
                    for (int j = 0; j < amounts[i]; j++)
                    {
                        makeupRdData data1 = new makeupRdData();

                        // GenerateUniqueKey receives the tier row and j. j is the index within the
                        // current denomination only, so it restarts at 0 for each denomination.
                        data1.code = GameHelper.GenerateUniqueKey(data, j);
                        data1.coupon_mount = exchangeCoupons[i];
                        data1.isClaimed = false;

                        makeupTaskData.rdData.Add(data1);
                    }
                }
                // The new list is saved once, after all denominations are added.
                DataMgr.MakeupTaskHistory.Save();
            }
            for (int i = 0; i < makeupTaskData.rdData.Count; i++)
            {
                if (makeupTaskData.rdData[i].isClaimed)
                {
                    num += makeupTaskData.rdData[i].coupon_mount;
                }
            }

            // Remaining amount equals item_need minus all claimed coupons; for example, 130 with a
            // claimed 50 shows 80.
            ui.lab_mn.text = GameHelper.Get102Str(data.item_need - num);

            ui.list_kicket.itemRenderer = refreshItem;
            ui.list_kicket.numItems = makeupTaskData.rdData.Count;

        }

        /// <summary>
        /// Item renderer for the coupon list, where index is the row in rdData. Claiming marks the
        /// coupon, stores it as lastRdData, moves the order to code, saves and shows the code
        /// stage. Claimed rows keep the handler, so tapping one shows its code again.
        /// </summary>
        void refreshItem(int index, GObject obj)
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
            CommonExpand.SetClick(item.btn_claim, () => {
                makeupTaskData.SetStatus(MakeupTaskStatus.code);
                makeupTaskData.rdData[index].isClaimed = true;
                makeupTaskData.lastRdData = makeupTaskData.rdData[index];


                DataMgr.MakeupTaskHistory.Save();
                onCode();
            });
        }

        /// <summary>
        /// Code stage (cont_state 7) for lastRdData. Without a last coupon it falls back to the
        /// coupon state and status but does not rebuild the list.
        /// </summary>
        void onCode()
        {
            if (makeupTaskData.lastRdData == null)
            {
                ui.cont_state.selectedIndex = 6;
                makeupTaskData.SetStatus(MakeupTaskStatus.ticket);
                return;
            }
            ui.cont_state.selectedIndex = 7;
            int num = 0;
            // Same claimed-sum as in onTicket, so both stages show the same remaining amount.
            for (int i = 0; i < makeupTaskData.rdData.Count; i++)
            {
                if (makeupTaskData.rdData[i].isClaimed)
                {
                    num += makeupTaskData.rdData[i].coupon_mount;
                }
            }
            var data = MakeupModel.GetData(makeupTaskData.tableId);
            ui.lab_mn2.text = GameHelper.Get102Str(data.item_need - num);
            ui.lab_ticket.text = GameHelper.GetPriceInt(makeupTaskData.lastRdData.coupon_mount);
            ui.lab_code.text = makeupTaskData.lastRdData.code;

            // Back sets the status to ticket, and InitView then redraws the coupon list through
            // onTicket.
            CommonExpand.SetClick(ui.btn_back, () =>
            {
                ui.cont_state.selectedIndex = 6;
                makeupTaskData.SetStatus(MakeupTaskStatus.ticket);
                InitView();
            });
            CommonExpand.SetClick(ui.btn_copy, () =>
            {
                GameHelper.CopyText(ui.lab_code.text );
            });

            // Opens the tier's T_ShopURL through the open_wb control message with normal set to
            // false, then closes the popup.
            CommonExpand.SetClick(ui.btn_contact_us, () =>
            {
                var config = new SDKOpenConfig()
                {
                    normal = false,
                    url = data.T_ShopURL,
                };
                CtrlDispatcher.Instance.Dispatch(CtrlMsg.open_wb, config);
                CtrlCloseUI();
            });
        }

        //检查按钮是否可以点击
        void CheckBtnWatchStatus()
        {
            // Enables the speed button only while the tier's ad limit is not used up and the rank
            // is still above inlineMin. RefreshRecordData, which runs after it in OnInline, sets
            // enabled again from the ad limit alone, and updateSpeedCD overwrites it every second.
            var recordData = makeupTaskData;
            if (recordData == null)
                return;

            var record = ConfigSystem.GetConfig<Makeup>().FirstOrDefault(rd => rd.id == recordData.tableId);
            if (record == null)
                return;

            bool enabled =
                record.AD_Limit_times > recordData.WatchVideoSpeedNum &&
                recordData.inlineNum > GameHelper.GetCommonModel().inlineMin;

            ui.btn_watch.enabled = enabled;
        }

        #region 广告加速
        //更新冷却时间 
        void updateSpeedCD()
        {
            //根据时间刷新加速冷却按钮
            int CDdown_adTime = PlayerPrefs.GetInt(string.Format("speed_ad_cool_times_{0}", userUid), 0);
            // PlayerPrefs stores the time of the last speed ad for each user, with 0 when none was
            // watched. For example, an ad at 1000 with ad_cool_down 120 disables the button until
            // 1120, and at 1050 it shows 70 remaining.
            if (GameHelper.GetNowTime(false) < CDdown_adTime + ad_cool_down)
            {
                ui.btn_watch.enabled = false;
                ui.btn_watch.show_cd.selectedIndex = 1;
                ui.btn_watch.text_cd.text = CommonHelper.TimeFormat((CDdown_adTime + ad_cool_down - Convert.ToInt32(GameHelper.GetNowTime(false))), CountDownType.Hour, "");
            }
            else
            {
                ui.btn_watch.enabled = true;
                ui.btn_watch.show_cd.selectedIndex = 0;
            }
        }

        /// <summary>
        /// Counts how many times the queue stage has been shown for a tier in
        /// CommonHelper.activeTimes. The first call stores 1 and later calls add one.
        /// RefreshRecordData applies active-time drops only once the count is above 1.
        /// </summary>
        void CheckActive(int index)
        {
            if(CommonHelper.activeTimes.TryGetValue(index, out var number))
            {
                number += 1;
                CommonHelper.activeTimes[index] = number;
            }
            else
            {
                CommonHelper.activeTimes.Add(index, 1);
            }
        }


        /// <summary>
        /// Speed ad. A click during the cooldown is ignored. After an ad that completes, the
        /// current time is stored as the new cooldown start and the view is redrawn through
        /// InitView.
        /// </summary>
        void WatchBtnClick()
        {
            int speedAd_cd = PlayerPrefs.GetInt(string.Format("speed_ad_cool_times_{0}", userUid), 0);
            if (GameHelper.GetNowTime(false) <= speedAd_cd + ad_cool_down)
            {
                Debug.Log("not click");
                return;
            }
            GameHelper.ShowVideoAd(ADEventTrack.Ad.reward_OpeningDollarBills, (bool isSuccess) =>
            {
                if (isSuccess)
                {
                    ui.btn_watch.enabled = false;
                    int _time = Convert.ToInt32(GameHelper.GetNowTime(false));
                    // The stored start is an int, so the clock value is converted with
                    // Convert.ToInt32 before it is saved.
                    PlayerPrefs.SetInt(string.Format("speed_ad_cool_times_{0}", userUid), _time);
                    InitView();

                }
            });

        }
        #endregion
        #region 任务广告
        /// <summary>
        /// Task ad. On success it sets the end time now plus exchangeCD, shows the countdown on the
        /// button, starts the per-second countdown and redraws the task stage.
        /// </summary>
        void taskWatchBtnClick()
        {
            GameHelper.ShowVideoAd(ADEventTrack.Ad.taskWatchAd, (bool issuccess) =>
            {
                if (issuccess)
                {
                    int _time = Convert.ToInt32(GameHelper.GetNowTime(false));
                    // _watch_ad_cd stores an end time, while the speed ad's PlayerPrefs value
                    // stores a start time. The level ad writes the same field, so the two buttons
                    // share one cooldown end.
                    SaveData.GetSaveObject()._watch_ad_cd =_time + GameHelper.GetCommonModel().exchangeCD;
                    var _ctrl = ui.btn_task_watch as btn_watchAd;
                    _ctrl.enabled = false;
                    _ctrl.can_buy.selectedIndex = 1;
                    _ctrl.btn_text.text = CommonHelper.TimeFormat(SaveData.GetSaveObject()._watch_ad_cd - Convert.ToInt32(GameHelper.GetNowTime(false)), CountDownType.Hour, "");
                    SingletonUnity<HallManager>.Instance.UpdateSecondEvent += upTaskWatchAdsBtn;
                    OnTask();
                }
            });
        }

        /// <summary>
        /// Per-second countdown for the task ad button. When the end time passes, it removes itself
        /// from the tick, re-enables the button and shows the piggy-bank icon if both switches
        /// allow it.
        /// </summary>
        public void upTaskWatchAdsBtn()
        {
            int endTime = SaveData.GetSaveObject()._watch_ad_cd;
            var _ctrl = ui.btn_task_watch as btn_watchAd;
            _ctrl.img_saveingpot.visible = false;
            if (GameHelper.GetNowTime(false) < endTime)
            {
                _ctrl.enabled = false;
                _ctrl.can_buy.selectedIndex = 1;
                _ctrl.btn_text.text = CommonHelper.TimeFormat(endTime - Convert.ToInt32(GameHelper.GetNowTime(false)), CountDownType.Hour, "");
            }
            else
            {
                SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= upTaskWatchAdsBtn;
                _ctrl.enabled = true;
                _ctrl.can_buy.selectedIndex = 0;
                if (GameHelper.IsGiftSwitch() && (int)ConfigSystem.GetCommonConf().PiggyBankSwitch == 1)
                {
                    _ctrl.img_saveingpot.visible = true;
                }
            }
        }
        #endregion

        #region 升级广告
        /// <summary>
        /// Level ad. It works like the task ad, but it counts down on btn_watchad and redraws the
        /// whole view through InitView.
        /// </summary>
        void LvWatchBtnClick()
        {
            GameHelper.ShowVideoAd(ADEventTrack.Ad.LevelWatchAd, (bool issuccess) =>
            {
                if (issuccess)
                {
                    int _time = Convert.ToInt32(GameHelper.GetNowTime(false));
                    SaveData.GetSaveObject()._watch_ad_cd = _time + GameHelper.GetCommonModel().exchangeCD;
                    var _ctrl = ui.btn_watchad as btn_watchAd;
                    _ctrl.enabled = false;
                    _ctrl.can_buy.selectedIndex = 1;
                    _ctrl.btn_text.text = CommonHelper.TimeFormat(SaveData.GetSaveObject()._watch_ad_cd - Convert.ToInt32(GameHelper.GetNowTime(false)), CountDownType.Hour, "");
                    SingletonUnity<HallManager>.Instance.UpdateSecondEvent += upLvWatchAdsBtn;
                    InitView();
                }
            });
        }

        /// <summary>
        /// Per-second countdown for the level ad button. It reads the same _watch_ad_cd end time as
        /// the task button and removes itself from the tick once that time has passed.
        /// </summary>
        public void upLvWatchAdsBtn()
        {
            int endTime = SaveData.GetSaveObject()._watch_ad_cd;
            var _ctrl = ui.btn_watchad as btn_watchAd;
            _ctrl.img_saveingpot.visible = false;
            if (GameHelper.GetNowTime(false) < endTime)
            {
                _ctrl.enabled = false;
                _ctrl.can_buy.selectedIndex = 1;
                _ctrl.btn_text.text = CommonHelper.TimeFormat(endTime - Convert.ToInt32(GameHelper.GetNowTime(false)), CountDownType.Hour, "");
            }
            else
            {
                SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= upLvWatchAdsBtn;
                _ctrl.enabled = true;
                _ctrl.can_buy.selectedIndex = 0;
                if (GameHelper.IsGiftSwitch() && (int)ConfigSystem.GetCommonConf().PiggyBankSwitch == 1)
                {
                    _ctrl.img_saveingpot.visible = true;
                }
            }
        }
        #endregion
    }
}

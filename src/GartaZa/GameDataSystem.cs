/*
 * Keeps player data in step with game events: it initialises stored values at game start, applies
 * rewards to balances, and advances the tasks in DataMgr.MakeupTaskHistory and the saving-pot
 * history in SaveData. Init registers every handler, so the constructor must run it (the default)
 * before any message arrives. At start, CheckMakeupTaskData adds the first task or lowers each
 * queued task's inlineNum once per day. Each watched video then calls CheckSpeedUpTaskData to
 * lower it further; both are bounded by per-task caps and commonConfig.inlineMin. Update messages
 * for balances are held back while a reward fly flag is set and sent when it clears.
 */
using PrivoVel.Common.Base;
using UnityEngine;
using System;
using System.Linq;
using PrivoVel.NetKit;
using UnityEngine.UI;
using DG.Tweening;



namespace GartaZa
{
    public class GameDataSystem : BaseSystem
    {
        public GameDataSystem(bool isAutoInit = true)
        {
            if (isAutoInit)
                Init();
        }

        public sealed override void Init()
        {
            base.Init();
            AddListener();
        }

        private void AddListener()
        {
            //-------------注册前初始化数据--------------
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.AddListener(CtrlMsg.Game_StartBefore, InitPreferences);
            // Decimal currency changes arrive with both the old and the new value, and OnChange101
            // works from their difference.
            BaseDispatcher<PreferencesDispatcher<decimal>, string, ChangeValue<decimal>>.Instance.AddListener("Preferences_currency101",OnChange101);
            BaseDispatcher<PreferencesDispatcher<float>, string, ChangeValue<float>>.Instance.AddListener("Preferences_playReawrd111",OnChange111);
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.AddListener(CtrlMsg.GameNewDays,NewDay);
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.AddListener(CtrlMsg.Module_GiftSwitchChange, OnChangeGiftSwitch);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.RefreshADTask,RefreshADTaskData);
            //看广告
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.AddListener(CtrlMsg.WatchVideoFinish,AddWatchVideo);
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.AddListener(CtrlMsg.WatchIntVideoFinish,AddIntWatchVideo);
            BaseDispatcher<PreferencesDispatcher<bool>, string, ChangeValue<bool>>.Instance.AddListener("Preferences_isShowRewardFly101",OnChangeRewardFly101); 
            BaseDispatcher<PreferencesDispatcher<bool>, string, ChangeValue<bool>>.Instance.AddListener("Preferences_isShowRewardFly111",OnChangeRewardFly111); 
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.ProcessReward, OnGetReward);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.RefreshMakeupData, OnRefreshMakeupData);

        }

        public System.Action UpdateSecondEvent;

        private Action onChangeDollar;
        private Action onChangeGiftSwitch;

        void OnChangeGiftSwitch(object obj)
        {
            if (onChangeGiftSwitch != null)
            {
                onChangeGiftSwitch();
            }
        }

        private long _uid;

        private void InitPreferences(object obj)
        {
            // -1 marks a balance that was never set; replacing it with 0 lets later additions
            // start from zero.
            if (DataMgr.Coin.Value == -1)  //初始化金币
                DataMgr.Coin.Value = 0;

            if (DataMgr.Ticket.Value == -1)  //初始化奖券
                DataMgr.Ticket.Value = 0;

            if (!GameHelper.IsContinuousSignIn())  //初始化连续签到
                DataMgr.SignState.Value.Clear();
            if (DataMgr.PlayerName.Value.IsNullOrWhiteSpace())  //初始化名字
            {
                if (GameHelper.GetLoginModel() != null)
                {
                    DataMgr.PlayerName.Value = GameHelper.GetLoginModel().InviteCode;
                }
            }

            // Starting both fly flags at false lets OnChange101 dispatch its update message
            // immediately after a restart.
            DataMgr.IsShowRewardFly101.Value = false;
            DataMgr.IsShowRewardFly102.Value = false;

            // Called only from this start handler, so the daily login reduction is applied when
            // the game starts.
            CheckMakeupTaskData();
            DataMgr.IsLastH5Tab.Value = true;
            
            CommonHelper.CheckAdTimes();
           
            // Cached from the login model at start.
            _uid = LoginKit.Instance.LoginModel.Uid;
        }
        
        /// <summary>
        /// 刷新账单数据
        /// </summary>
        private void OnRefreshMakeupData(object obj)
        {
            AddMakeupTaskData();
        }

        /// <summary>
        /// 检查补单 无补单则添加一个补单 有且为进行中  则执行自动减少模式
        /// </summary>
        private void CheckMakeupTaskData()
        {
            // Nothing about tasks is checked or saved while the gift switch is off.
            if (!GameHelper.IsGiftSwitch())
            {
                return;
            }
            // An empty history gets its first task and skips the reduction loop, but the
            // saving-pot pass below still runs.
            if (DataMgr.MakeupTaskHistory.Value.Count == 0)
            {
                Debug.Log("tianjialishiiiiiiiiiiiiii");
                AddMakeupTaskData();
            }
            else
            {
                var commonConfig = ConfigSystem.GetCommonConf();
                for (int i = 0; i < DataMgr.MakeupTaskHistory.Value.Count; i++)
                {
                    var makeuptaskData = DataMgr.MakeupTaskHistory.Value[i];
                    if(makeuptaskData.status != MakeupTaskStatus.Inline)
                    {
                        continue;
                    }

                    // Tasks already at or below inlineMin are left alone, which makes inlineMin
                    // the floor for every reduction.
                    if (makeuptaskData.inlineNum <= commonConfig.inlineMin)
                    {
                        continue;
                    }

                    var config = ConfigSystem.GetConfig<Makeup>().FirstOrDefault(redeem => redeem.id == makeuptaskData.tableId);

                    //登录自动减少&隔天则更新时间并自动减少
                    if (PlayerPrefs.GetInt($"days_{LoginKit.Instance.LoginModel.Uid}_{makeuptaskData.tableId}", 0) != DateTime.Today.Day)
                    {
                        PlayerPrefs.SetInt($"days_{LoginKit.Instance.LoginModel.Uid}_{makeuptaskData.tableId}", DateTime.Today.Day);
                        int count = CommonHelper.RandomRange(commonConfig.inlineLoginDown[0], commonConfig.inlineLoginDown[1]);

                        // loginSpeedNum is the total removed by logins and may not pass
                        // Login_Limit_times. For example, with limit 10, 8 used and a random count
                        // of 5, count becomes 2 and the total reaches 10. A total already above
                        // the limit is clamped with no reduction.
                        if (makeuptaskData.loginSpeedNum > config.Login_Limit_times)
                        {
                            makeuptaskData.loginSpeedNum = config.Login_Limit_times;
                        }
                        else
                        {
                            if (makeuptaskData.loginSpeedNum + count > config.Login_Limit_times)
                            {
                                count = config.Login_Limit_times - makeuptaskData.loginSpeedNum;
                            }

                            makeuptaskData.loginSpeedNum += count;
                            Debug.Log($"订单为： {makeuptaskData.tableId} 通过登录减少的排名为：{count}");
                            makeuptaskData.inlineNum -= count;
                            // The reduction never takes a task below inlineMin.
                            if (makeuptaskData.inlineNum < commonConfig.inlineMin)
                            {
                                makeuptaskData.inlineNum = commonConfig.inlineMin;
                            }
                        }
                    }
                }
                // Saved once after the loop, covering every changed task.
                DataMgr.MakeupTaskHistory.Save();
            }
            
            // Same daily reduction for saving-pot tasks, using Makeup_2 rows and a key with a _pot
            // suffix so the two histories keep separate days.
            if (SaveData.GetSaveObject().saveingpot_history.Count != 0)
            {
                var commonConfig = ConfigSystem.GetCommonConf();
                for (int i = 0; i < SaveData.GetSaveObject().saveingpot_history.Count; i++)
                {
                    var makeuptaskData = SaveData.GetSaveObject().saveingpot_history[i];
                    if(makeuptaskData.status != SaveingPotTaskStatus.Inline)
                    {
                        continue;
                    }

                    if (makeuptaskData.inlineNum <= commonConfig.inlineMin)
                    {
                        continue;
                    }

                    var config = ConfigSystem.GetConfig<Makeup_2>().FirstOrDefault(redeem => redeem.id == makeuptaskData.tableId);

                    if (PlayerPrefs.GetInt($"days_{LoginKit.Instance.LoginModel.Uid}_{makeuptaskData.tableId}_pot", 0) != DateTime.Today.Day)
                    {
                        PlayerPrefs.SetInt($"days_{LoginKit.Instance.LoginModel.Uid}_{makeuptaskData.tableId}_pot", DateTime.Today.Day);
                        int count = CommonHelper.RandomRange(commonConfig.inlineLoginDown[0], commonConfig.inlineLoginDown[1] );

                        if (makeuptaskData.loginSpeedNum > config.Login_Limit_times)
                        {
                            makeuptaskData.loginSpeedNum = config.Login_Limit_times;
                        }
                        else
                        {
                            if (makeuptaskData.loginSpeedNum + count > config.Login_Limit_times)
                            {
                                count = config.Login_Limit_times - makeuptaskData.loginSpeedNum;
                            }

                            makeuptaskData.loginSpeedNum += count;
                            makeuptaskData.inlineNum -= count;
                            if (makeuptaskData.inlineNum < commonConfig.inlineMin)
                            {
                                makeuptaskData.inlineNum = commonConfig.inlineMin;
                            }
                        }
                    }
                }
            }

            // Persists the saving-pot changes; the makeup history was saved above.
            SaveData.SaveDataFunc();
        }

        /// <summary>
        /// 检查加速模式
        /// </summary>
        private void CheckSpeedUpTaskData(int type = 1)
        {
            if (!GameHelper.IsGiftSwitch())
            {
                return;
            }
            // type 1 processes the makeup history and type 2 the saving-pot history; any other
            // value changes nothing. This method saves neither history itself; AddWatchVideo saves
            // the makeup history afterward in some branches.
            var commonConfig = ConfigSystem.GetCommonConf();
            
            if (type == 1 && DataMgr.MakeupTaskHistory.Value.Count > 0)
            {
                for (int i = 0; i < DataMgr.MakeupTaskHistory.Value.Count; i++)
                {
                    var makeuptaskData = DataMgr.MakeupTaskHistory.Value[i];
                    if(makeuptaskData.status != MakeupTaskStatus.Inline)
                    {
                        continue;
                    }

                    if (makeuptaskData.inlineNum <= commonConfig.inlineMin)
                    {
                        continue;
                    }

                    var config = ConfigSystem.GetConfig<Makeup>().FirstOrDefault(rm => rm.id == makeuptaskData.tableId);
                    //领取奖励加速
                    int count = config.AD_Down;
                            
                    // Each call lowers inlineNum by AD_Down, limited so WatchVideoSpeedNum never
                    // passes AD_Limit_times. With AD_Down 3, limit 10 and 9 used, count becomes 1
                    // and the counter reaches 10. A counter already above the limit is clamped and
                    // nothing is reduced.
                    if (makeuptaskData.WatchVideoSpeedNum > config.AD_Limit_times)
                    {
                        makeuptaskData.WatchVideoSpeedNum = config.AD_Limit_times;
                    }
                    else
                    {
                        if (makeuptaskData.WatchVideoSpeedNum + count > config.AD_Limit_times)
                        {
                            count = config.AD_Limit_times - makeuptaskData.WatchVideoSpeedNum;
                        }
                        Debug.Log($"订单为： {makeuptaskData.tableId} 通过看广告减少的排名为：{count}");
                                
                        makeuptaskData.WatchVideoSpeedNum += count;
                        makeuptaskData.inlineNum -= count;
                        // Clamped so the ad reduction never goes below inlineMin.
                        if (makeuptaskData.inlineNum < commonConfig.inlineMin)
                        {
                            makeuptaskData.inlineNum = commonConfig.inlineMin;
                        }
                    }
                }
            }

            if (type == 2 && SaveData.GetSaveObject().saveingpot_history.Count > 0)
            {
                for (int  i=  0;  i < SaveData.GetSaveObject().saveingpot_history.Count; i++)
                {
                    var makeuptaskData = SaveData.GetSaveObject().saveingpot_history[i];
                    if(makeuptaskData.status != SaveingPotTaskStatus.Inline)
                    {
                        continue;
                    }
                    if (makeuptaskData.inlineNum <= commonConfig.inlineMin)
                    {
                        continue;
                    }

                    var config = ConfigSystem.GetConfig<Makeup_2>().FirstOrDefault(redeem => redeem.id == makeuptaskData.tableId);
                    // Same capped ad reduction for saving-pot tasks, using Makeup_2 rows.
                    int count = config.AD_Down;
                    if (makeuptaskData.WatchVideoSpeedNum > config.AD_Limit_times)
                    {
                        makeuptaskData.WatchVideoSpeedNum = config.AD_Limit_times;
                    }
                    else
                    {
                        if (makeuptaskData.WatchVideoSpeedNum + count > config.AD_Limit_times)
                        {
                            count = config.AD_Limit_times - makeuptaskData.WatchVideoSpeedNum;
                        }
                                
                        makeuptaskData.WatchVideoSpeedNum += count;
                        makeuptaskData.inlineNum -= count;
                        if (makeuptaskData.inlineNum < commonConfig.inlineMin)
                        {
                            makeuptaskData.inlineNum = commonConfig.inlineMin;
                        }
                    }
                }
            }
        }
        

        /// <summary>
        /// 添加补单
        /// </summary>
        public void AddMakeupTaskData()
        {
            // Appends at most one task, built from the next configured row after the latest task's
            // tableId.
            var config = ConfigSystem.GetConfig<Makeup>();
            if (config == null || config == null || config.Count <= 0)
            {
                return;
            }
            int startTableId = -1;
            // Once the history has as many tasks as there are config rows, rows marked is_onetime
            // are no longer offered.
            var isMax = DataMgr.MakeupTaskHistory.Value.Count >= config.Count;
            if (DataMgr.MakeupTaskHistory.Value.Count > 0)
            {
                MakeupTaskData makeupTaskData = DataMgr.MakeupTaskHistory.Value.Last();
                // A new task is added only after the latest one has reached Inline, so repeated
                // calls while it is in any other state add nothing.
                if (makeupTaskData.status != MakeupTaskStatus.Inline)
                {
                    return;
                }
                startTableId = makeupTaskData.tableId;
            }

           
            
            foreach (var item in config)
            {
                // Rows are scanned in config order and the first one with a larger id wins. With
                // the last tableId at 3 and row ids 1 to 5, row 4 is added. If no row has a larger
                // id, nothing is added.
                if (item.id > startTableId)
                {
                    if ((isMax && !item.is_onetime) || !isMax)
                    {
                        MakeupTaskData makeupTaskData = new MakeupTaskData();
                        makeupTaskData.tableId = item.id;
                        // ids are 1-based positions in the history, taken before the add.
                        makeupTaskData.id = DataMgr.MakeupTaskHistory.Value.Count + 1;
                        makeupTaskData.amountStr =GameHelper.Get102Str(item.item_need) ?? "";
                        makeupTaskData.amount = item.item_need;
                        makeupTaskData.orderID = GameHelper.GetRandomNum(8);
                        DataMgr.MakeupTaskHistory.Value.Add(makeupTaskData);
                        // Process mode 1, read from the exchange or CH setting depending on the
                        // exchange mode, starts the task at Level; any other mode starts it at
                        // None.
                        if ((GameHelper.isRDExchangeMode()&& DataMgr.ExchangeProcessMode.Value == 1)||(!GameHelper.isRDExchangeMode()&&DataMgr.CHProcessMode.Value == 1))
                        {
                            makeupTaskData.SetStatus(MakeupTaskStatus.Level);
                        }
                        else
                        {
                            makeupTaskData.SetStatus(MakeupTaskStatus.None);
                        }

                        // Saving and returning here keeps the add to a single task.
                        DataMgr.MakeupTaskHistory.Save();
                        return;
                    }
                }
            }
        }

        private void OnChange101(ChangeValue<decimal> obj)
        {
             // Only increases count toward MaxCurrency101, truncated to int: a change from 10 to
             // 12.5 adds 2.
             decimal dollar101 = obj.newValue - obj.oldValue;
             if (dollar101 > 0)
                 DataMgr.MaxCurrency101.Value += (int)dollar101;
             // While the fly flag is set, the update message is held back; InitChangeRewardFly
             // sends it when the flag turns false.
             if (!DataMgr.IsShowRewardFly101.Value)
             {
                 BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101Completed, null);
             }

            if(onChangeDollar != null)
            {
                onChangeDollar();
            }
        }

        private void OnChange111(ChangeValue<float> obj)
        {
            // The 111 update is held back in the same way while its fly flag is set.
            if (!DataMgr.IsShowRewardFly111.Value)
            {
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update111Completed, null);
            }
        }

        private void NewDay(object obj)
        {
            // Marks the opening reward to be shown for the new day.
            DataMgr.IsShowOpenReward.Value = true;
        }

        private void RefreshADTaskData(object obj = null)
        {
        }

        private void AddIntWatchVideo(object obj = null)
        {
            // Interstitial videos apply only the makeup speed-up, not the saving-pot steps or
            // video counts below.
            if (DataMgr.MakeupTaskHistory.Value.Count > 0)
            {
                CheckSpeedUpTaskData();
            }
        }

        private void AddWatchVideo(object obj = null)
        {
            // Handles rewarded videos: it bumps the global counters, speeds up both histories and
            // advances the latest task of each.
            DataMgr.VideoWatchCount.Value++;


            // The rewarded-video count kept by AdExchangeManager is read, incremented and written
            // back.
            int currentDRZKaiTimes = AdExchangeManager.Instance.GetLookRewardADNum();
            currentDRZKaiTimes++;
            AdExchangeManager.Instance.SetLookRewardADNum(currentDRZKaiTimes);
            
            if (DataMgr.MakeupTaskHistory.Value.Count>0)
            {
                CheckSpeedUpTaskData();
                var makeupTaskData = DataMgr.MakeupTaskHistory.Value.Last();
                // Only the latest task's state is advanced.
                if (makeupTaskData.status == MakeupTaskStatus.Task)
                {
                    var config = MakeupModel.GetData(makeupTaskData.tableId);
                    // A Task-state task counts videos up to ad_need. Each counted video resets
                    // fin_ad_num to 0, so the FinishAdNumber event below is sent once each time
                    // the target is reached.
                    if (config != null && makeupTaskData.videoCount < config.ad_need)
                    {
                        makeupTaskData.videoCount++;
                        TrackKit.SendEvent(ADEventTrack.Event,ADEventTrack.Property.WatchAdNumber,1);
                        DataMgr.MakeupTaskHistory.Save();
                        PlayerPrefs.SetInt("fin_ad_num", 0);
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("fin_ad_num", 0) == 0)
                        {
                            TrackKit.SendEvent(ADEventTrack.Event,ADEventTrack.Property.FinishAdNumber,1);
                            PlayerPrefs.SetInt("fin_ad_num", 1);
                        }
                        
                    }
                }
                else if(makeupTaskData.status == MakeupTaskStatus.Level)
                {
                    // At Level, every ExpiryUnlock videos resets LvVideoCount and extends ch_time.
                    // For example, with ExpiryUnlock 3, the third video sets the count back to 0
                    // and adds BalanceExpired multiplied by 3600 to GetNowTime(false).
                    int count = ConfigSystem.GetCommonConf().ExpiryUnlock;
                    makeupTaskData.LvVideoCount++;
                    if (makeupTaskData.LvVideoCount >= count)
                    {
                        makeupTaskData.LvVideoCount = 0;
                        makeupTaskData.ch_time = GameHelper.GetNowTime(false) + ConfigSystem.GetCommonConf().BalanceExpired * 3600;
                    }

                    DataMgr.MakeupTaskHistory.Save();
                }
            }

            if (SaveData.GetSaveObject().saveingpot_history.Count>0)
            {
                SaveingPotHelper.TestingClearTime();
                CheckSpeedUpTaskData(2);
                var saveingPotClass = SaveData.GetSaveObject().saveingpot_history.Last();
                var config = MakeupModel_2.GetData(saveingPotClass.tableId);
                // Every rewarded video adds the latest pot row's ADIncrease to saveingpot_ch.
                SaveData.GetSaveObject().saveingpot_ch += config.ADIncrease;

                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.refreshGift, null);
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshSaveingPot,null);

                // The pot UI opens automatically only when the pot switch is 1, the gift switch is
                // on, saveingpot_ch exceeds the task amount and the H5UI is not open. auto_show
                // limits this to once per pot task.
                if (ConfigSystem.GetCommonConf().PiggyBankSwitch == 1 && GameHelper.IsGiftSwitch()
                    && SaveData.GetSaveObject().saveingpot_ch > saveingPotClass.amount && !saveingPotClass.auto_show
                    && !SingletonUnity<UIManager>.Instance.IsExistUI("H5UI"))
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.SaveingPotUI_Open, null);
                    saveingPotClass.auto_show = true;
                }

                if (saveingPotClass.status == SaveingPotTaskStatus.Task)
                {

                    // Pot task videos count up to ad_need in the same way as makeup tasks, using
                    // their own completion flag.
                    if (config != null && saveingPotClass.videoCount < config.ad_need)
                    {
                        saveingPotClass.videoCount++;
                        PlayerPrefs.SetInt("fin_ad_num_saveingpot", 0);
                        return;
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("fin_ad_num_saveingpot", 0) == 0)
                        {
                            PlayerPrefs.SetInt("fin_ad_num_saveingpot", 1);
                        }
                        return;

                    }
                }
            }
        }

        private void OnChangeRewardFly101(ChangeValue<bool> obj)
        {
            bool oldValue = obj.oldValue;
            bool newValue = obj.newValue;
            InitChangeRewardFly(101, oldValue, newValue);
        }

        private void OnChangeRewardFly111(ChangeValue<bool> obj)
        {
            bool oldValue = obj.oldValue;
            bool newValue = obj.newValue;
            InitChangeRewardFly(111, oldValue, newValue);
        }
        
        private void InitChangeRewardFly(int id, bool oldValue, bool newValue)
        {
            // Only a change from true to false dispatches the matching deferred update message;
            // any other transition does nothing.
            if (oldValue == false)
            {
            }
            else
            {
                if (newValue == false)
                {
                    switch (id)
                    {
                        case 101: 
                            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101Completed,null);
                            break;
                        case 102:
                            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update102Completed,null);
                            break;
                        case 111:
                            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update111Completed,null);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 游戏中触发的奖励
        /// </summary>
        /// <param name="obj"></param>
        private void OnGetReward(object obj)
        {
            // Payloads that are not RewardData are ignored.
            RewardData rewardData = obj as RewardData;
            if (rewardData != null)
            {
                foreach (var v in rewardData.GetRewardDataList())
                {
                    ProcessData(v);
                }
            }
        }

        /// <summary>
        /// 根据id走领取奖励流程
        /// </summary>
        private void ProcessData(RewardSingleData rewardSingleData)
        {
            
            // Rewards with no origin are skipped.
            if (rewardSingleData.origin == RewardOrigin.None)
                return;
            int rewardId = rewardSingleData.id;
            switch (rewardId)
            {
                case 101:
                    int coin = DataMgr.Coin.Value;
                    // Coin is kept as an integer, so a fractional total is truncated: 5.8 adds 5.
                    coin += (int) rewardSingleData.GetTotalValue();
                    DataMgr.Coin.Value = coin;
                    break;
                case 102:
                    decimal ticket = DataMgr.Ticket.Value;
                    // Ticket keeps the full decimal total.
                    ticket += rewardSingleData.GetTotalValue();
                    DataMgr.Ticket.Value = ticket;
                    break;
                case 111:
                    // Adds the total to PlayReawrd111; the change reaches OnChange111 through the
                    // preference listener.
                    decimal everydayGrandSpin = DataMgr.PlayReawrd111.Value;
                    everydayGrandSpin += rewardSingleData.GetTotalValue();
                    DataMgr.PlayReawrd111.Value = everydayGrandSpin;
                    break;
            }
        }
    }
}

/*
 * Task reward popup with three tabs, each backed by a config table: passed levels, play time and
 * watched ads. Before opening, it clears the time-task claims when the stored day differs from
 * today. It then loads the three tables, picks the starting tab from the red-dot flags and binds
 * one virtual list, whose item renderer and count are swapped by each tab's sort method. A claim
 * click stores the reward amount, task id, tab type and icon position in fields and opens the
 * reward popup. The GetTaskReward message later reads those fields to fly gold, record the claim,
 * save, and re-sort after one second.
 */
using System;
using System.Collections.Generic;
using DontConfuse;
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    public class NewTaskUI : BaseUI
    {
        private NewTaskUICtrl ctrl;
        private NewTaskModel model;
        private FGUI.ZM_Tasks_13.com_taskView ui;
        /// <summary>
        /// Screen centre of the claimed item's gold icon, used by GetReward as the start point of
        /// the gold fly.
        /// </summary>
        private Vector2 start_pos;
        /// <summary>
        /// Base reward of the last claimed task; getRewardSuccess compares it with the delivered
        /// amount and then overwrites it with that amount.
        /// </summary>
        private int reward_number;
        /// <summary>
        /// task_id and reward_type describe the last claim only; reward_type 1 is pass, 2 is time
        /// and 3 is ad, and it picks which record list receives task_id.
        /// </summary>
        private int task_id;
        /// <summary>
        /// Claimed-id lists read from the save object by the matching sort method; each stays null
        /// until its tab has been sorted once.
        /// </summary>
        private List<int> recored_list;
        private List<int> time_recored_list;
        private List<int> ad_recored_list;
        /// <summary>
        /// Config rows per tab, reordered in place by the sort methods so unclaimed rows come first
        /// and claimed rows last.
        /// </summary>
        private List<PassingTask> passing_list = new List<PassingTask>();
        private List<Durationtasks> Durationtasks_list = new List<Durationtasks>();
        private List<ADTask> ADTaskrewards_list = new List<ADTask>();

        private int reward_type;

        public NewTaskUI(NewTaskUICtrl ctrl) : base(ctrl)
        {
            uiName = "NewTaskUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Tasks_13";
            uiInfo.assetName = "com_taskView";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
            model = BaseInterfaceManager<ModuleManager>.Instance.GetModel("NewTaskModel") as NewTaskModel;
        }
        /// <summary>
        /// Undoes the state set in OnOpenBefore: game UI shown again and dark-through turned back
        /// on.
        /// </summary>
        protected override void OnClose()
        {
            GameHelper.showGameUI = true;
            WebviewManager.Instance.SetDarkThough(true);
        }

        protected override void OnBind()
        {
            ui = baseUI as FGUI.ZM_Tasks_13.com_taskView;
        }

        protected override void OnOpenBefore(object args)
        {
            // The gold header is shifted by the safe-area y offset only when it is nonzero; the
            // shift adds to the current y.
            if (Screen.safeArea.y != 0)
            {
                ui.gold.y += Screen.safeArea.y;
            }
            CommonHelper.CheckAdTimes();
            WebviewManager.Instance.SetDarkThough(false);
            // Only the day of the month is compared; e.g. stored 14 and today 15 clears the
            // accumulated game time and the claimed time-task ids, then stores the new day, so
            // duration tasks restart.
            if (GameHelper.GetGameday() != DateTime.Now.Day)
            {
                DataMgr.GameTime.Value = 0;
                SaveData.GetSaveObject().time_task_record = new List<int>();
                GameHelper.SetGameday();
            }

            // The list is made virtual before any sort method sets itemRenderer and numItems, so
            // item objects are recycled between rows.
            ui.list.SetVirtual();
            RefreshGold();
            InitView();
        }

        /// <summary>
        /// Maps this class's tab code to the tab controller: 1 selects index 0 (pass), 2 index 1
        /// (time), and any other value index 2 (ad); the matching list is then sorted and bound.
        /// </summary>
        private void SortListBasedOnIsLevel(int isLevel)
        {
            if (isLevel == 1)
            {
                ui.com_tab.select.selectedIndex = 0;
                SortTaskList();
            }
            else if (isLevel == 2)
            {
                ui.com_tab.select.selectedIndex = 1;
                sortTimeList();
            }
            else
            {
                ui.com_tab.select.selectedIndex = 2;
                sortADNumList();
            }
            SetBtnVisible(isLevel);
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
            // Claims finish asynchronously: the reward popup answers with this message, carrying
            // the final amount as an int.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.GetTaskReward, getRewardSuccess);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.GetTaskReward, getRewardSuccess);
        }
        // 初始化界面
        private void InitView()
        {
            // The flags are read first because they choose the opening tab below.
            var redpass = SaveData.passtaskred();
            var redTime = SaveData.timetaskred();
            var redAD = SaveData.AdTaskred();
            passing_list = ConfigSystem.GetConfig<PassingTask>();
            Durationtasks_list = ConfigSystem.GetConfig<Durationtasks>();
            ADTaskrewards_list = ConfigSystem.GetConfig<ADTask>();
            // Time red dot wins, then ad, then pass, else time; e.g. redTime false, redAD false,
            // redpass true gives 1 (pass tab).
            var isLevel = 0;
            if (!redTime)
            {
                isLevel = redAD ? 3 : redpass ? 1 : 2;
            }
            else
            {
                isLevel = 2;
            }
            SortListBasedOnIsLevel(isLevel);
            Debug.Log($"[is_red_3]  is_red_3=======" + redAD);
            ui.com_tab.red_1.visible = redpass;
            ui.com_tab.red_2.visible = redTime;
            ui.com_tab.red_3.visible = redAD;

            // Tab handlers repeat SortListBasedOnIsLevel's steps and also make the list visible.
            ui.com_tab.btn_pass.SetClick(() =>
            {
                ui.com_tab.select.selectedIndex = 0;
                SortTaskList();
                SetBtnVisible(1);
                ui.list.visible = true;
            }, false, true);
            ui.com_tab.btn_elimina.SetClick(() =>
            {
                ui.com_tab.select.selectedIndex = 1;
                sortTimeList();
                SetBtnVisible(2);
                ui.list.visible = true;
            }, false, true);
            ui.com_tab.btn_time.SetClick(() =>
            {
                ui.com_tab.select.selectedIndex = 2;
                sortADNumList();
                SetBtnVisible(3);
                ui.list.visible = true;
            }, false, true);

            // Closing goes through the UI control dispatcher, which then triggers OnClose.
            ui.btn_close.SetClick(() =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.NewTaskUI_Close, null);
            }, false, true);
        }
        /// <summary>
        /// Hides the active tab's own button (1 pass, 2 time, 3 ad) and shows the other two.
        /// </summary>
        private void SetBtnVisible(int type)
        {
            ui.com_tab.btn_pass.visible = type != 1;
            ui.com_tab.btn_elimina.visible = type != 2;
            ui.com_tab.btn_time.visible = type != 3;
        }

        /// <summary>
        /// The default -1 means no amount was given: the current coin total is used with a 1-second
        /// animation; an explicit amount uses 0.5 seconds.
        /// </summary>
        private void RefreshGold(decimal coin = -1)
        {
            var duration = 0.5f;
            if (coin < 0)
            {
                duration = 1;
                coin = DataMgr.Coin.Value;
            }

            CommonHelper.ShowNumAnim((ui.gold as FGUI.ZM_Common_01.com_gold).text_gold, coin, ResourceType.Gold, duration);
        }

        #region task一个passing功能排序 

        void SortTaskList()
        {
            recored_list = SaveData.GetSaveObject().pass_task_record;

            var didGetTaskGroup = new List<PassingTask>();
            // Ascending id order; claimed rows are then pulled out in that order.
            passing_list.Sort((x, y) => { return x.id - y.id; });
            for (var i = 0; i < passing_list.Count; i++)
            {
                if (recored_list.Contains(passing_list[i].id))
                {
                    passing_list[i].is_get = true;
                    didGetTaskGroup.Add(passing_list[i]);
                    passing_list.Remove(passing_list[i]);
                    // Removing shifts the next row into index i, so i is stepped back to test it
                    // too; e.g. ids 1,2,3,4 with 2 claimed give 1,3,4 then 2 appended: 1,3,4,2.
                    i--;
                }
            }
            passing_list.AddRange(didGetTaskGroup);
            ui.list.itemRenderer = passingTaskrRender;
            // Setting numItems after swapping the renderer makes the virtual list render every
            // visible row with this tab's renderer.
            ui.list.numItems = passing_list.Count;
            ui.com_tab.red_1.visible = SaveData.passtaskred();
            // Other views listening for RefreshRedDot update their dots after the tab's flag is
            // recomputed.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshRedDot, null);
        }
        #endregion

        #region durationtask时间排序 
        private void sortTimeList()
        {
            time_recored_list = SaveData.GetSaveObject().time_task_record;
            var didGetTaskGroup = new List<Durationtasks>();
            Durationtasks_list.Sort((x, y) => { return x.id - y.id; });

            for (var i = 0; i < Durationtasks_list.Count; i++)
            {
                if (time_recored_list.Contains(Durationtasks_list[i].id))
                {
                    Durationtasks_list[i].is_get = true;
                    didGetTaskGroup.Add(Durationtasks_list[i]);
                    Durationtasks_list.Remove(Durationtasks_list[i]);
                    i--;
                }
                else
                {
                    // Unclaimed rows are cleared explicitly, so a flag set before the daily reset
                    // of time_task_record does not carry over.
                    Durationtasks_list[i].is_get = false;
                }
            }
            Durationtasks_list.AddRange(didGetTaskGroup);



            ui.list.itemRenderer = durationRender;
            ui.list.numItems = Durationtasks_list.Count;
            ui.com_tab.red_2.visible = SaveData.timetaskred();
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshRedDot, null);
        }
        #endregion

        #region AD次数排序 
        private void sortADNumList()
        {
            ad_recored_list = SaveData.GetSaveObject().ad_task_record;

            var didGetTaskGroup = new List<ADTask>();
            ADTaskrewards_list.Sort((x, y) => { return x.id - y.id; });
            for (var i = 0; i < ADTaskrewards_list.Count; i++)
            {
                if (ad_recored_list.Contains(ADTaskrewards_list[i].id))
                {
                    ADTaskrewards_list[i].is_get = true;
                    didGetTaskGroup.Add(ADTaskrewards_list[i]);
                    ADTaskrewards_list.Remove(ADTaskrewards_list[i]);
                    i--;
                }
                else
                {
                    ADTaskrewards_list[i].is_get = false;
                }
            }
            ADTaskrewards_list.AddRange(didGetTaskGroup);

            ui.list.itemRenderer = ADTaskRender;
            ui.list.numItems = ADTaskrewards_list.Count;
            ui.com_tab.red_3.visible = SaveData.AdTaskred();
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshRedDot, null);
        }
        /// <summary>
        /// Progress is VideoWatchCount against tol_num; e.g. 3 views with tol_num 5 shows 3/5 and
        /// an inert to_complete button, while 5 or more shows 5/5 with a claim or collected button.
        /// </summary>
        private void ADTaskRender(int index, GObject obj)
        {
            var item = (FGUI.ZM_Tasks_13.com_task_item)obj;
            item.content_text.text = Language.GetContentParams("task_watch_ad", ADTaskrewards_list[index].tol_num);
            item.number_text.text = "x" + ADTaskrewards_list[index].reward_num;
            item.progress.max = ADTaskrewards_list[index].tol_num;
            if (DataMgr.VideoWatchCount.Value < ADTaskrewards_list[index].tol_num)
            {
                item.progress_text.text = DataMgr.VideoWatchCount.Value + "/" + ADTaskrewards_list[index].tol_num;
                item.progress.value = DataMgr.VideoWatchCount.Value;
                item.btn_claim.state.selectedIndex = 1;
                item.btn_claim.title = Language.GetContent("to_complete");//前往完成
                // Every branch assigns a click handler because recycled items would otherwise keep
                // a claim handler from a previous row.
                item.btn_claim.SetClick(() => { }, false, true);
            }
            else
            {
                item.progress_text.text = ADTaskrewards_list[index].tol_num + "/" + ADTaskrewards_list[index].tol_num;
                item.progress.value = DataMgr.VideoWatchCount.Value;
                if (!ADTaskrewards_list[index].is_get)
                {
                    item.btn_claim.state.selectedIndex = 0;
                    item.btn_claim.SetClick(() =>
                    {
                        // The handler is replaced first so further taps do nothing until the list
                        // is re-rendered after the reward.
                        item.btn_claim.SetClick(() => { }, false, true);

                        // These fields are shared by all three tabs; only the most recent claim's
                        // values reach getRewardSuccess.
                        start_pos = GameHelper.GetUICenterPosition(item.gold_icon);
                        reward_number = ADTaskrewards_list[index].reward_num;
                        task_id = ADTaskrewards_list[index].id;
                        reward_type = 3;
                        // Base reward plus the row's Boost and weight arrays are handed to the
                        // reward popup.
                        ScrollItemData datax = new ScrollItemData();
                        datax.rewards = ADTaskrewards_list[index].reward_num;
                        datax.Boost = ADTaskrewards_list[index].Boost;
                        datax.weight = ADTaskrewards_list[index].weight;
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.GetTaskRewardUI_Open, datax);
                    }, false, true);
                    item.btn_claim.title = Language.GetContent("collect");//领取
                }
                else
                {
                    item.btn_claim.title = Language.GetContent("collected");//已领取
                    item.btn_claim.SetClick(() => { }, false, true);
                    item.btn_claim.state.selectedIndex = 1;
                }
            }
        }
        #endregion

        #region 渲染passing 时间取itemData
        /// <summary>
        /// Levels passed is GetLevel() - 1; e.g. at level 6 a row with tol_num 10 shows 5/10, while
        /// tol_num 5 counts as complete.
        /// </summary>
        private void passingTaskrRender(int index, GObject obj)
        {
            var item = (FGUI.ZM_Tasks_13.com_task_item)obj;
            item.content_text.text = Language.GetContentParams("task_passing_ad", passing_list[index].tol_num);
            item.number_text.text = "x" + passing_list[index].reward_num;
            item.progress.max = passing_list[index].tol_num;
            if (GameHelper.GetLevel() - 1 < passing_list[index].tol_num)
            {
                item.progress_text.text = (GameHelper.GetLevel() - 1) + "/" + passing_list[index].tol_num;
                item.progress.value = GameHelper.GetLevel() - 1;
                item.btn_claim.state.selectedIndex = 1;
                item.btn_claim.title = Language.GetContent("to_complete");//前往完成

                item.btn_claim.SetClick(() => { }, false, true);
            }
            else
            {
                item.progress_text.text = passing_list[index].tol_num + "/" + passing_list[index].tol_num;
                item.progress.value = GameHelper.GetLevel() - 1;
                if (!passing_list[index].is_get)
                {
                    item.btn_claim.state.selectedIndex = 0;
                    item.btn_claim.SetClick(() =>
                    {
                        item.btn_claim.SetClick(() => { }, false, true);
                        start_pos = GameHelper.GetUICenterPosition(item.gold_icon);
                        reward_number = passing_list[index].reward_num;
                        task_id = passing_list[index].id;
                        reward_type = 1;
                        ScrollItemData datax = new ScrollItemData();
                        datax.rewards = passing_list[index].reward_num;
                        datax.Boost = passing_list[index].Boost;
                        datax.weight = passing_list[index].weight;
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.GetTaskRewardUI_Open, datax);
                    }, false, true);
                    item.btn_claim.title = Language.GetContent("collect");//领取
                }
                else
                {
                    item.btn_claim.title = Language.GetContent("collected");//已领取
                    item.btn_claim.SetClick(() => { }, false, true);
                    item.btn_claim.state.selectedIndex = 1;
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds one gold reward that flies from the stored item icon position to the centre of
        /// the header gold icon, showing both value change and fly.
        /// </summary>
        private void GetReward(int awardNum)
        {
            var rewardData = new RewardData();
            var startPosition = GameHelper.GetUICenterPosition(ui.gold.GetChild("icon"));
            // The origin is AdTask for claims from all three tabs.
            var commonRewardData = new RewardSingleData(ResourceType.Gold,awardNum,RewardOrigin.AdTask);
            commonRewardData.startPosition = start_pos;
            commonRewardData.endPosition = new Vector2(startPosition.x, startPosition.y);
            rewardData.AddReward(commonRewardData);
            rewardData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;
            rewardData.AddCompleted((success) =>
            {
                if (success)
                {
                    // Passing awardNum selects RefreshGold's 0.5-second branch instead of reading
                    // the coin total.
                    RefreshGold(awardNum);
                }
            });
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, rewardData);
        }

        private void getRewardSuccess(object a = null)
        {
            Debug.Log($"getRewardSuccess==============={a}");
            // A null payload is ignored, so nothing is granted, recorded or saved.
            if (a == null) return;
            // True when the delivered amount is at least the stored base; e.g. base 100 with 100
            // or 200 delivered gives true, 50 gives false.
            var isMult = reward_number <= (int)a;
            reward_number = (int)a;
            GetReward(reward_number);
            // The id goes into the record list the matching sort method loaded; that sort already
            // ran, because its renderer wired the claim button.
            switch (reward_type)
            {
                case 1:
                    recored_list.Add(task_id);
                    SaveData.SaveDataFunc();
                    break;
                case 2:
                    time_recored_list.Add(task_id);
                    SaveData.SaveDataFunc();
                    break;
                case 3:
                    ad_recored_list.Add(task_id);
                    SaveData.SaveDataFunc();
                    break;
            }
            // The re-sort waits one second, then moves the claimed row to the end and marks it
            // collected.
            DOVirtual.DelayedCall(1f, () =>
            {
                // If isMult is true, the ad list is rebuilt even for pass or time claims; the pass
                // or time sort runs after it, so its renderer is the one left bound.
                if (reward_type == 3||isMult)
                {
                    sortADNumList();
                }
                if (reward_type == 1)
                {
                    SortTaskList();
                }
                else if (reward_type == 2)
                {
                    sortTimeList();
                }
            });
        }

        #region 持续渲染 
        /// <summary>
        /// Progress is game time divided by 60 against tol_num; e.g. 150 gives 2.5 in the text,
        /// rounded to two decimals, so a row with tol_num 5 shows 2.5/5.
        /// </summary>
        private void durationRender(int index, GObject obj)
        {
            var item = (FGUI.ZM_Tasks_13.com_task_item)obj;
            item.content_text.text = Language.GetContentParams("task_matching_ad", Durationtasks_list[index].tol_num);
            item.number_text.text = "x" + Durationtasks_list[index].reward_num;
            item.progress.max = Durationtasks_list[index].tol_num;
            if (GameHelper.GetGameTime() / 60 < Durationtasks_list[index].tol_num)
            {
                item.progress_text.text = Math.Round(GameHelper.GetGameTime() / 60f, 2) + "/" + Durationtasks_list[index].tol_num;
                item.progress.value = Math.Round(GameHelper.GetGameTime() / 60f, 2);
                item.btn_claim.state.selectedIndex = 1;
                item.btn_claim.SetClick(() => { }, false, true);

                item.btn_claim.title = Language.GetContent("to_complete");//前往完成
            }
            else
            {
                item.progress_text.text = Durationtasks_list[index].tol_num + "/" + Durationtasks_list[index].tol_num;
                // Once complete, the bar is set to tol_num rather than the real elapsed value.
                item.progress.value = Durationtasks_list[index].tol_num;
                if (!Durationtasks_list[index].is_get)
                {
                    item.btn_claim.state.selectedIndex = 0;
                    item.btn_claim.SetClick(() =>
                    {
                        item.btn_claim.SetClick(() => { }, false, true);
                        start_pos = GameHelper.GetUICenterPosition(item.gold_icon);
                        reward_number = Durationtasks_list[index].reward_num;
                        task_id = Durationtasks_list[index].id;
                        reward_type = 2;
                        ScrollItemData datax = new ScrollItemData();
                        datax.rewards = Durationtasks_list[index].reward_num;
                        datax.Boost = Durationtasks_list[index].Boost;
                        datax.weight = Durationtasks_list[index].weight;
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.GetTaskRewardUI_Open, datax);
                    }, false, true);
                    item.btn_claim.title = Language.GetContent("collect");//领取
                }
                else
                {
                    item.btn_claim.title = Language.GetContent("collected");//已领取
                    item.btn_claim.SetClick(() => { }, false, true);
                    item.btn_claim.state.selectedIndex = 1;
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Payload sent with GetTaskRewardUI_Open: the task's base reward and its Boost and weight
    /// arrays, copied from the config row.
    /// </summary>
    public class ScrollItemData
    {
        public int rewards;
        public int[] Boost;
        public int[] weight;
    }
}

/*
 * Lucky wheel popup with eight prize slots from the Turntable config. A spin is gated by a
 * cooldown stamp, a daily count and a successful rewarded video. OnOpenBefore resets the daily
 * count when the calendar day has changed, gathers the slot components, subscribes UpdateTime to
 * the per-second hall event (removed in OnClose), then fills slots and wires buttons. A spin goes
 * from SpineAnim to the ad, then Spin picks a weighted slot and tweens the disc. After turnTime,
 * ReceivePlane waits 1.5 more seconds before it grants the prize, sets the next cooldown stamp and
 * increments the daily count.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;

using FairyGUI;

using Spine.Unity;

using UnityEngine;

namespace GartaZa
{
    public class WheelViewUI : BaseUI
    {
        private WheelViewUICtrl ctrl;
        private WheelViewModel model;
        List<Turntable> turntableData;
        /// <summary>
        /// True from Spin until the delayed reward block finishes; it blocks further spins during
        /// that time.
        /// </summary>
        bool isClickSpin = false;
        private SkeletonAnimation normalAnim;
        /// <summary>
        /// Filled by SetFx through ref when the wheel effect is created.
        /// </summary>
        Action closeCallback;
        FGUI.ZM_Turntable_11.com_wheel ui; //绑定界面
        ///日期检测
        private DateTime _lastCheckDate;
        /// <summary>
        /// The stored value uses the "yyyy-MM-dd" format, which is written and parsed the same way.
        /// </summary>
        private const string PlayerPrefsKeyLastCheckDate = "Wheel_new_days";
        Tween ResultTween;
        /// <summary>
        /// Slot weights copied from the config in slot order, sized for the eight award components.
        /// </summary>
        readonly int[] vidieWeight = new int[8];

        List<FGUI.ZM_Turntable_11.com_coin> ItemList = new List<FGUI.ZM_Turntable_11.com_coin>();

        bool isClickAbleWatchAD = true;
        /// <summary>
        /// Used as both the disc tween duration and the delay before the result, so the two stay in
        /// step.
        /// </summary>
        float turnTime = 7f;

        public WheelViewUI(WheelViewUICtrl ctrl) : base(ctrl)
        {
            uiName = "WheelViewUI";
            this.ctrl = ctrl;
        }

        /// <summary>
        /// 界面设置
        /// </summary>
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Turntable_11";
            uiInfo.assetName = "com_wheel";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
            model = moduleManager.GetModel("WheelViewModel") as WheelViewModel;
        }
        protected override void OnClose()
        {
            // Matches the subscription made in OnOpenBefore, so the per-second tick stops updating
            // a closed view.
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= UpdateTime;
            GameHelper.showGameUI = true;

        }

        // UI绑定
        protected override void OnBind()
        {
            ui = baseUI as FGUI.ZM_Turntable_11.com_wheel;
        }


        protected override void OnOpenBefore(object args = null)
        {
            // Loading first means a first-ever run stores today, so CheckNewDay does not reset
            // anything.
            LoadLastCheckDate();
            CheckNewDay();

            var disc = ui.disc;
            //搜集组件
            ItemList.Add(disc.award1);
            ItemList.Add(disc.award2);
            ItemList.Add(disc.award3);
            ItemList.Add(disc.award4);
            ItemList.Add(disc.award5);
            ItemList.Add(disc.award6);
            ItemList.Add(disc.award7);
            ItemList.Add(disc.award8);

            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += UpdateTime;
            turntableData = ConfigSystem.GetConfig<Turntable>();
            normalAnim = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.light_parent, Fx_Type.fx_wheel, ref closeCallback);
            UpdateTime();
            refreshData();
            InitView();
        }

        private void LoadLastCheckDate()
        {
            string lastCheckDateStr = PlayerPrefs.GetString(PlayerPrefsKeyLastCheckDate, "");
            if (!string.IsNullOrEmpty(lastCheckDateStr))
            {
                // A null provider means the current culture is used, and ParseExact throws if the
                // stored text does not match the format.
                _lastCheckDate = DateTime.ParseExact(lastCheckDateStr, "yyyy-MM-dd", null);
            }
            else
            {
                _lastCheckDate = DateTime.Today;
                SaveLastCheckDate();
            }
        }

        private void SaveLastCheckDate()
        {
            PlayerPrefs.SetString(PlayerPrefsKeyLastCheckDate, _lastCheckDate.ToString("yyyy-MM-dd"));
            PlayerPrefs.Save();
        }
        /// <summary>
        /// 检测新的一天
        /// </summary>
        private void CheckNewDay()
        {
            DateTime currentDate = DateTime.Today;

            // 表示新的一天开始了
            if (_lastCheckDate != currentDate)
            {
                DataMgr.ThisDayWatchSlyderVideoNum.Value = 0;
                _lastCheckDate = currentDate;
                SaveLastCheckDate();
            }
        }
        void InitView()
        {
            normalAnim.state.SetAnimation(0, "daiji", true);
            for (int i = 0; i < ItemList.Count; i++)
            {
                // Config row i feeds slot i, so the Turntable config needs at least as many rows
                // as ItemList has slots.
                vidieWeight[i] = turntableData[i].weight;
            }
            ui.disc.rotation = 0;
            CommonExpand.SetClick(ui.btn_spin, SpineAnim, false, true);
            CommonExpand.SetClick(ui.close, () =>
            {
                CtrlCloseUI();
            }, false, true);
        }
        void refreshData()
        {
            //转盘初始化奖品
            for (int i = 0; i < ItemList.Count; i++)
            {
                var item = ItemList[i];
                var turn = turntableData[i];
                int itemId = turn.wheel_item;
                float itemQua = turn.quantity;
                // With the gift switch off, item 102 is shown as 101 with ten times the quantity,
                // so 5 becomes 50. ReceivePlane converts the same way, so the display matches the
                // payout.
                if (!GameHelper.IsGiftSwitch() && itemId == 102)
                {
                    itemId = 101;
                    itemQua *= 10;
                }
                item.text_num.text = itemId == 102 ? $"{GameHelper.Get102Str((decimal)itemQua)}" : $"{GameHelper.Get101Str((decimal)itemQua)}";
                item.status.selectedIndex = itemId == 102 ? 1 : 0;
            }
            int times = DataMgr.ThisDayWatchSlyderVideoNum.Value;
            int limit = GameHelper.GetCommonModel().wheelTimes[0];
            // Shows the spins used today against the daily limit from wheelTimes[0].
            ui.limit.SetVar("times", times.ToString()).FlushVars();
            ui.limit.SetVar("limit", limit.ToString()).FlushVars();
        }

        protected override void OnOpen(object args = null)
        {

        }
        protected override void OnHide() { }
        protected override void OnDisplay(object args = null)
        {

        }
        protected override void AddListener()
        {

        }
        protected override void RemoveListener()
        {

        }


        void SpineAnim()
        {
            // Spins are ignored while one is running or before the cooldown stamp has passed.
            if (isClickSpin) return;
            if (GameHelper.GetNowTime() < DataMgr.NextOpenWheelStampTime.Value) return;
            // This flag stops a second ad from starting while one is pending; the callback clears
            // it whether or not the ad succeeded.
            if (isClickAbleWatchAD)
            {
                isClickAbleWatchAD = false;
                GameHelper.ShowVideoAd("reward_luckySpin", (bool isSuccess) =>
                {
                    if (isSuccess)
                    {
                        Spin();
                    }
                    isClickAbleWatchAD = true;
                });
            }
        }

        void Spin()
        {
            // Resetting to 0 makes every tween start from the same angle, so the target below
            // lands on the chosen slot.
            ui.disc.rotation = 0;
            normalAnim.state.SetAnimation(0, "xuanzhuan", true);
            isClickSpin = true;
            ui.close.touchable = false;
            ui.close.grayed = false;
            ui.btn_spin.touchable = false;
            //随机计算中奖选项
            int index = CommonHelper.GetIndexByChanceList(vidieWeight);

            Turntable vo = turntableData[index];
            //旋转10圈
            var r = 3600 - ((vo.Seq) - 1) * 45;
            SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("wheel_spin",
                needFocus: true);
            DOTween.To(() => ui.disc.rotation,
                       (float z) => ui.disc.rotation = z,
                       r,
                       turnTime)
                   .SetEase(Ease.OutQuad);
            // The final true makes the delay ignore Time.timeScale.
            ResultTween = DOVirtual.DelayedCall(turnTime, () =>
            {
                ReceivePlane(vo, index);
            }, true);
        }

        void ReceivePlane(Turntable vo, int index)
        {
            normalAnim.state.SetAnimation(0, "zhongjiang", true);

            DOVirtual.DelayedCall(1.5f, () =>
            {
                isClickSpin = false;
                ResultTween = null;
                ui.close.touchable = true;
                ui.close.grayed = false;
                ui.btn_spin.cont_spin.selectedIndex = 1;
                ui.btn_spin.cont_state.selectedIndex = 1;

                int rewardID = vo.wheel_item;
                float rewardQua = vo.quantity;

                if (!GameHelper.IsGiftSwitch() && rewardID == 102)
                {
                    rewardID = 101;
                    rewardQua *= 10;
                }
                Vector2 pos = GameHelper.GetUICenterPosition(ui.point);
                RewardData rewardData = new RewardData();
                // The reward flies to a point offset by 150 and 136 from the centre of ui.point.
                RewardSingleData singleData = new RewardSingleData(rewardID, (decimal)rewardQua, RewardOrigin.LuckyWheel, index) { endPosition = new Vector2(pos.x - 150f, pos.y - 136f) };
                rewardData.AddReward(singleData);
                rewardData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.Dialog | RewardDisplayType.RewardFly;
                rewardData.AddCompleted((bool isScu) =>
                {
                    normalAnim.state.SetAnimation(0, "daiji", true);
                });
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, rewardData);
                // The next spin opens wheelTimes[1] after now, in the time units GetNowTime uses.
                DataMgr.NextOpenWheelStampTime.Value = GameHelper.GetNowTime() + GameHelper.GetCommonModel().wheelTimes[1];
                DataMgr.ThisDayWatchSlyderVideoNum.Value++;
                UpdateTime();
                refreshData();
            }, true);
        }

        void UpdateTime()
        {
            //转盘已满
            if (DataMgr.ThisDayWatchSlyderVideoNum.Value >= GameHelper.GetCommonModel().wheelTimes[0])
            {
                ui.btn_spin.cont_state.selectedIndex = 2;
                ui.btn_spin.touchable = false;
                ui.btn_spin.enabled = false;
                ui.btn_spin.cont_spin.selectedIndex = 1;
            }
            else
            {
                if (GameHelper.GetNowTime() >= DataMgr.NextOpenWheelStampTime.Value)
                {
                    ui.btn_spin.touchable = true;
                    ui.btn_spin.enabled = true;
                    ui.btn_spin.cont_spin.selectedIndex = 0;
                    ui.btn_spin.cont_state.selectedIndex = 0;
                }
                else
                {
                    ui.btn_spin.touchable = false;
                    ui.btn_spin.enabled = false;
                    ui.btn_spin.cont_spin.selectedIndex = 1;
                    ui.btn_spin.cont_state.selectedIndex = 1;
                }
                // Refreshed each second through the hall event, and it reads zeros once the
                // cooldown has passed.
                ui.btn_spin.text_time.text = model.NextOpenWheelTimeStr;
            }

        }
    }
}

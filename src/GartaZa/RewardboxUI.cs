/*
 * Runs a reward-box popup with an eight-item multiplier wheel. OnOpenBefore reads the base cash
 * and a target multiplier from GameHelper.GetRewardValue(2) and sets the button states. InitView
 * then labels the items from GameHelper.GetRewardBoost(2) and starts transition t0, whose
 * completion calls Scroll, so the wheel advances one step per play. Pressing the look-ad button is
 * free while LargeRewardNum is below the configured FreeClaims and otherwise needs a successful
 * video ad; it calls StartScroll to speed the wheel up. Scroll then slows the wheel each step and
 * stops once it is slow enough and item 4 shows the target, paying cash times that multiplier.
 */
namespace GartaZa
{
    using DG.Tweening;
    using FairyGUI;
    using FGUI.LG_Common;
    using FGUI.ZM_Common_01;
    using FGUI.ZM_Game_04;
    using System.Collections.Generic;
    using UnityEngine;
    using PrivoVel.Common.Extensions;

    public class RewardboxUI : BaseUI
    {
        private RewardboxUICtrl ctrl;
        private RewardboxModel model;

        private com_rewardbox ui;

        /// <summary>
        /// Base cash from GetRewardValue(2), truncated to an int before it is stored.
        /// </summary>
        private float cash_num;
        /// <summary>
        /// Multipliers shown on the wheel; item labels and button titles index it modulo its
        /// length.
        /// </summary>
        private int[] boost_array;

        /// <summary>
        /// Index into boost_array for the button title; it starts at 3 and advances on every t1
        /// completion.
        /// </summary>
        private int rate_idnex = 3;
        private List<int> rate_list = new List<int>();
        /// <summary>
        /// Wheel step counter; each Scroll call shifts the item labels and types by one.
        /// </summary>
        private int scroll_number ;
        /// <summary>
        /// Holds 1 while the wheel idles and 2 after StartScroll; Scroll checks the stop condition
        /// only in mode 2.
        /// </summary>
        private int scroll_type = 1;
        /// <summary>
        /// Target multiplier from GetRewardValue(2); the wheel stops on the step where item 4 shows
        /// it.
        /// </summary>
        private int rate;
        private List<item_wheel> list_1;
        public RewardboxUI(RewardboxUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "RewardboxUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Game_04";
            uiInfo.assetName = "com_rewardbox";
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
             // Restores the game UI flag when the popup closes.
             GameHelper.showGameUI = true;
        }

        protected override void OnBind()
        {
            this.ui = this.baseUI as com_rewardbox;
        }

        protected override void OnOpenBefore(object args)
        {
                if(GameHelper.IsGiftSwitch())
            {
            ui.switchgift.selectedIndex = 1;
            }else{
            ui.switchgift.selectedIndex = 0;
            }
            var btn = ui.btn_lookad;
            var reward = GameHelper.GetRewardValue(2);
            // Free claims remain while the saved count is below FreeClaims, and button state index
            // 1 marks that case.
            if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
            {
                (ui.btn_lookad as btn_claim3).state.selectedIndex = 1;
            }
            CommonExpand.SetClick(ui.btn_lookad, () =>
            {
                if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
                {
                    StartScroll();
                    // Both buttons stop taking touches, so the popup cannot be closed mid-spin.
                    ui.btn_lookad.touchable = ui.btn_close.touchable = false;
                }
                else
                {
                    GameHelper.ShowVideoAd("RewardBox", (isSuccess) => {
                        if (isSuccess)
                        {
                            StartScroll();
                            ui.btn_lookad.touchable = ui.btn_close.touchable = false;
                        }
                    });
                }
            });
            CommonExpand.SetClick(ui.btn_close, () => {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.RewardboxUI_Close, null);
                GameHelper.addInterAdnumber();
            });
            // With the double-chest VIP privilege the wheel shows its VIP state, and the same
            // check doubles the payout in Scroll.
            if (GameHelper.GetVipPrivilege(Subscription.DoubleChestReward.As<int>()))
            {
                (ui.wheel as wheel).have_vip.selectedIndex = 1;
            }
            this.cash_num = (int)reward[0];
            this.rate = (int)reward[1];
            ui.gold_text.text = cash_num.ToString();
            InitView();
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

        private void InitView()
        {
            boost_array = GameHelper.GetRewardBoost(2);
            (ui.wheel.GetChild("wheel_") as wheel_).t0.Play(Scroll);
            (ui.wheel.GetChild("wheel_") as wheel_).t1.Play(() => {
                rate_idnex++;
                // Each t1 completion moves the title to the next boost_array entry, wrapping with
                // modulo.
                ui.btn_lookad.title = ((cash_num * boost_array[rate_idnex % boost_array.Length])).ToString();
            });
            // Indexes boost_array[3] directly, so the array needs at least four entries here.
            ui.btn_lookad.title = (cash_num * boost_array[rate_idnex]).ToString();
            this.list_1 = new List<item_wheel> {
                (ui.wheel.GetChild("wheel_") as wheel_).item_0,
                (ui.wheel.GetChild("wheel_") as wheel_).item_1,
                (ui.wheel.GetChild("wheel_") as wheel_).item_2,
                (ui.wheel.GetChild("wheel_") as wheel_).item_3,
                (ui.wheel.GetChild("wheel_") as wheel_).item_4,
                (ui.wheel.GetChild("wheel_") as wheel_).item_5,
                (ui.wheel.GetChild("wheel_") as wheel_).item_6,
                (ui.wheel.GetChild("wheel_") as wheel_).item_7
            };

            for (int i = 0; i < list_1.Count; i++)
            {
                // The type index cycles through 0, 1 and 2 along the items and shifts with
                // scroll_number.
                list_1[i].type.selectedIndex = (i + this.scroll_number) % 3;
                list_1[i].text_rate.text = "X" + boost_array[i % boost_array.Length].ToString();
            }
        }

        private void StartScroll()
        {
            // Replaces the button handler, so later presses do nothing.
            CommonExpand.SetClick(ui.btn_lookad, () => { });
            (ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale = 5;
            // Mode 2 makes each Scroll step lower t0's timeScale by 0.3, starting from the 5 set
            // above.
            scroll_type = 2;
        }

        private void Scroll()
        {
            if (scroll_type == 1)
            {
                // On an idle step, item i shows boost_array[(scroll_number + i) % length]. With
                // {1,2,3,5,10} and scroll_number 3, item 4 shows boost_array[2], which is 3.
                this.scroll_number++;
                rate_list.Clear();
                for (int i = 0; i < 8; i++)
                {
                    rate_list.Add(boost_array[(scroll_number + i) % boost_array.Length]);
                }
                for (int i = 0; i < list_1.Count; i++)
                {
                    list_1[i].type.selectedIndex = (i + this.scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + rate_list[i].ToString();
                }
                (ui.wheel.GetChild("wheel_") as wheel_).t1.Play(() => {
                    rate_idnex++;
                    ui.btn_lookad.title = GameHelper.Get101Str((decimal)cash_num * boost_array[rate_idnex % boost_array.Length]);
                });
                (ui.wheel.GetChild("wheel_") as wheel_).t0.Play(Scroll);
            }
            else
            {
                this.scroll_number++;
                rate_list.Clear();
                for (int i = 0; i < 8; i++)
                {
                    rate_list.Add(boost_array[(scroll_number + i) % boost_array.Length]);
                }
                // Stops only once timeScale is below 2, which from 5 takes about ten slowed steps.
                // Item 4's label must also equal "X" + rate; that label was set on the previous
                // step, because the labels are updated later in this call.
                if ((ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale < 2 && list_1[4].text_rate.text == "X" + rate.ToString())
                {
                    // The payout is cash times the target rate: 100 cash at rate 5 gives 500, or
                    // 1000 with the VIP privilege.
                    float reward = cash_num * rate;
                    if (GameHelper.GetVipPrivilege(Subscription.DoubleChestReward.As<int>()))
                    {
                        reward *= 2;
                    }
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Ad_success, reward);
                    // Each paid claim counts toward the FreeClaims limit checked when the popup
                    // opens and when the button is pressed.
                    SaveData.GetSaveObject().LargeRewardNum++;
                    SaveData.SaveDataFunc();
                    // Closes 1.5 seconds after the payout; no further Scroll is scheduled, so the
                    // wheel stays on the winning step.
                    DOVirtual.DelayedCall(1.5f, () => {
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.RewardboxUI_Close, null);
                    });
                }
                else
                {
                    // Not stopping yet: advance the labels, replay t1 and t0, then lower t0's
                    // timeScale by 0.3 so the next step runs slower.
                    for (int i = 0; i < list_1.Count; i++)
                    {
                        list_1[i].type.selectedIndex = (i + this.scroll_number) % 3;
                        list_1[i].text_rate.text = "X" + rate_list[i].ToString();
                    }
                    (ui.wheel.GetChild("wheel_") as wheel_).t1.Play(() => {
                        rate_idnex++;
                        ui.btn_lookad.title = GameHelper.Get101Str((decimal)cash_num * boost_array[rate_idnex % boost_array.Length]);
                    });

                    (ui.wheel.GetChild("wheel_") as wheel_).t0.Play(Scroll);
                    (ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale = (ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale - 0.3f;
                }
            }
        }
    }
}

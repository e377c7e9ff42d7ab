/*
 * Shows a reward popup with a plain collect button and, for rewards from the Passview, SignIn and
 * LuckyWheel origins, a multiplier wheel. On open it fills in missing multi-rates, shows the first
 * entry's value and rolls the final multiplier from a weighted config table. It then starts an
 * idle wheel loop: transition t0 calls Scroll when it completes, and Scroll replays t0. Pressing
 * the multiplier button, free while under the claim allowance and otherwise after a video ad,
 * speeds t0 up and switches Scroll to a slowing mode. That mode stops once the wheel is slow
 * enough and shows the rolled rate under item 4, then grants the reward at that rate and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using FGUI.LG_Common;
using FGUI.ZM_Common_01;
using FGUI.ZM_Reward_10;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

namespace GartaZa
{
    public class RewardUI : BaseUI
    {
        private RewardUICtrl ctrl;
        private RewardModel model;


        //生成的界面对象
        private com_reward ui;

        //true：S级的广告奖励
        private bool isMultiple;

        //关闭UI时的外部回调
        private Action closeCallback;

        private Tween tween;
        #region 

        /// <summary>
        /// The base amount the wheel multipliers are applied to when the multiplier button title is
        /// built.
        /// </summary>
        private decimal cash_num;
        /// <summary>
        /// Multiplier values from config. The wheel labels and titles index them modulo their
        /// length, and the weighted roll pairs them with the weight table by position.
        /// </summary>
        private int[] boost_array;
        private List<item_wheel> list_1;
        /// <summary>
        /// Count of wheel steps taken. It shifts which boost entry and which type page each of the
        /// eight items shows.
        /// </summary>
        private int scroll_number = 0;

        /// <summary>
        /// The rolled multiplier the wheel must stop on; it is passed to GetReward when the spin
        /// ends.
        /// </summary>
        private int rate;

        /// <summary>
        /// Starts at 3, so the first t1 completion advances it to 4, which matches the initial
        /// title built from boost_array[4].
        /// </summary>
        private int rate_idnex = 3;

        /// <summary>
        /// Scratch list of the eight labels for the current step, rebuilt on every Scroll.
        /// </summary>
        private List<int> rate_list = new List<int>();

        /// <summary>
        /// 1:奥转的动画
        /// 2：触发的动画
        /// </summary>
        private int scroll_type = 1;
        #endregion
        public RewardUI(RewardUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "RewardUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Reward_10";
            uiInfo.assetName = "com_reward";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
            model = moduleManager.GetModel(nameof(RewardModel)) as RewardModel;
        }

        protected override void OnClose()
        {
            // Undoes the SetDarkThough(false) call made on open while an H5UI is present.
            if (SingletonUnity<UIManager>.Instance.IsExistUI("H5UI"))
            {
                DontConfuse.WebviewManager.Instance.SetDarkThough(true);
            }

            tween?.Kill();
            CommonHelper.FadeOut(ui, 0.3f, 0f);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_reward;
        }

        protected override void OnOpenBefore(object args)
        {
            if (SingletonUnity<UIManager>.Instance.IsExistUI("H5UI"))
            {
                DontConfuse.WebviewManager.Instance.SetDarkThough(false);
            }

            InitData();
            InitView();
            ui.btn_null.SetClick(() => { }, false, true);
        }

        protected override void OnOpen(object args)
        {
            CommonHelper.FadeIn(ui, 0.3f, 0f);
            if (GetRewardOrigin() == RewardOrigin.H5Icon)
            {
                uiMask.touchable = false;
            }
        }

        private void InitData()
        {
            // Only entries still at multiRate 1 are filled in: the Play origin takes the quiz rate
            // and any other origin the video rate. Entries with any other rate keep it.
            foreach (var rewardSingleData in ctrl.rewardInfo.GetRewardDataList()
                         .Where(rewardSingleData => rewardSingleData.multiRate == 1))
            {
                rewardSingleData.multiRate =
                    rewardSingleData.origin == RewardOrigin.Play ? GameHelper.GetQuizRate() : GameHelper.GetVideoRate();
            }
        }

        private void InitView()
        {
            Debug.Log(GetRewardOrigin());
            SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("reward_show");
            if (GetRewardOrigin() == RewardOrigin.H5Icon)
            {
                uiMask.touchable = false;
            }

            // The value of the first entry, divided by the exchange Multi when the gift switch is
            // on.
            var num = GetRewardValue();

            (ui.btn_collect as btn_claim4).is_gift.selectedIndex = GameHelper.IsGiftSwitch() ? 1 : 0;


            DOVirtual.DelayedCall(0.2f, () =>
            {
                // After 0.2 s the gamwin effect is placed in fx_place and its "out" animation
                // loops. closeCallback is passed to SetFx by ref.
                SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.fx_place, Fx_Type.gamwin, ref closeCallback).state
                    .SetAnimation(0, "out", true);
            });

            ui.is_gift.selectedIndex = GameHelper.IsGiftSwitch() ? 1 : 0;
            ui.btn_multi.SetClick(OnClickDouble, false, true);
            ui.btn_collect.SetClick(OnClickClaim, false, true);
            // Both the text and the button title use Get102Str or Get101Str, matching the gift
            // switch.
            if (GameHelper.IsGiftSwitch())
            {
                ui.text_num.text = GameHelper.Get102Str(num);
                ui.btn_collect.title = GameHelper.Get102Str(num);
            }
            else
            {
                ui.text_num.text = GameHelper.Get101Str(num);
                ui.btn_collect.title = GameHelper.Get101Str(num);
            }

            SetName();
            SetAvatar();
            Set101(-1);



            // Stays null when the origin is none of the three configured sources; only the plain
            // collect is offered then.
            int[] weight = null;
            Debug.Log(GetRewardIndex());
            //首先读取奥转数组和概率数组
            if (GetRewardOrigin() == RewardOrigin.Passview)
            {
                // The boost and weight arrays come from the config row at the first entry's index,
                // and the roll below pairs them by position.
                boost_array = ConfigSystem.GetConfig<Passportrewards>()[GetRewardIndex()].Boost;
                weight = ConfigSystem.GetConfig<Passportrewards>()[GetRewardIndex()].weight;
            }
            else if (GetRewardOrigin() == RewardOrigin.SignIn)
            {
                boost_array = ConfigSystem.GetConfig<SignDailyReward>()[GetRewardIndex()].Boost;
                weight = ConfigSystem.GetConfig<SignDailyReward>()[GetRewardIndex()].weight;
            }
            else if (GetRewardOrigin() == RewardOrigin.LuckyWheel)
            {
                boost_array = ConfigSystem.GetConfig<Turntable>()[GetRewardIndex()].Boost;
                weight = ConfigSystem.GetConfig<Turntable>()[GetRewardIndex()].weight2;
            }

            if (weight == null)
            {
                ui.btn_multi.visible = false;
                ui.wheel.visible = false;
                return;
            }

            //然后通过随机数判断最终的奥转倍率
            int sum = 0;

            //然后算出总和
            for (int i = 0; i < weight.Length; i++)
            {
                sum += weight[i];
            }


            // Random.Range with ints excludes the upper bound, so ram runs from 0 to sum-1 and the
            // cumulative walk always finds a bucket when sum is positive. Example: with weights
            // {50,30,20} and ram 65, the running total 50 fails and 80 passes, so rate =
            // boost_array[1].
            int ram = Random.Range(0, sum);
            int ramRate = 0;
            //查看这个随机数在那一段
            for (int i = 0; i < weight.Length; i++)
            {
                ramRate += weight[i];
                if (ram < ramRate)
                {
                    rate = boost_array[i];
                    break;
                }
            }


            //读取卡牌金额

            cash_num = num;


            // When t0 completes it calls Scroll, which replays t0, and this forms the idle loop.
            // Each t1 completion advances rate_idnex and retitles the multiplier button.
            string src = "(";
            (ui.wheel.GetChild("wheel_") as wheel_).t0.Play(Scroll);
            (ui.wheel.GetChild("wheel_") as wheel_).t1.Play(() =>
            {
                rate_idnex++;

                string rewards = GameHelper.getChString(cash_num * boost_array[rate_idnex % boost_array.Length]);
                ui.btn_multi.title = src + rewards + ")";
            });

            // Needs at least five boost entries. The initial title uses entry 4, the same entry
            // the first t1 callback shows.
            ui.btn_multi.title = src + GameHelper.getChString(cash_num * boost_array[4]) + ")";

            //初始化转盘
            list_1 = new List<item_wheel>()
            {
                (ui.wheel.GetChild("wheel_") as wheel_).item_0, (ui.wheel.GetChild("wheel_") as wheel_).item_1,
                (ui.wheel.GetChild("wheel_") as wheel_).item_2, (ui.wheel.GetChild("wheel_") as wheel_).item_3,
                (ui.wheel.GetChild("wheel_") as wheel_).item_4, (ui.wheel.GetChild("wheel_") as wheel_).item_5,
                (ui.wheel.GetChild("wheel_") as wheel_).item_6, (ui.wheel.GetChild("wheel_") as wheel_).item_7
            };

            for (int i = 0; i < list_1.Count; i++)
            {
                // Items cycle through three type pages and show the boost values in order,
                // wrapping around. Example: boosts {1,2,3,5,10} label the eight items X1 X2 X3 X5
                // X10 X1 X2 X3.
                list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                list_1[i].text_rate.text = "X" + boost_array[i % boost_array.Length];
            }

            // While under the free-claim allowance, the multiplier button shows state 1 and
            // OnClickDouble skips the ad.
            if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
            {
                (ui.btn_multi as btn_claim3).state.selectedIndex = 1;
            }
        }

        public void Set101(decimal ch = -1)
        {
            if (ch < 0) ch = GameHelper.Get101();
        }


        private void SetAvatar()
        {
        }

        private void SetName()
        {
        }

        #region 数据

        /// <summary>
        /// Every data helper defaults to the first reward entry, so the list must not be empty.
        /// </summary>
        private RewardSingleData GetRewardData(int index = 0)
        {
            return ctrl.rewardInfo.GetRewardDataList()[index];
        }


        private decimal GetRewardValue(int index = 0)
        {
            if (GameHelper.IsGiftSwitch())
            {
                // Multi is cast to decimal so the division is done in decimal.
                return GetRewardData(index).value / (decimal)GameHelper.GetExchangeRateVo().Multi;
            }
            else
            {
                return GetRewardData(index).value;
            }
        }

        private RewardOrigin GetRewardOrigin(int index = 0)
        {
            return GetRewardData(index).origin;
        }

        private int GetRewardIndex(int index = 0)
        {
            return GetRewardData(index).index;
        }

        #endregion

        #region 点击事件

        private void OnClickClaim()
        {
            if (ctrl.rewardInfo.condition == RewardCondition.AD)
            {
                // Only rewards with the AD condition show an interstitial before collecting at the
                // default rate of 1.
                GameHelper.ShowInterstitial("interstitial_skipDouble");
            }

            ctrl.GetReward();
            CtrlCloseUI();
        }

        private void OnClickDouble()
        {
            //然后客户端拉取广告


            if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
            {
                // Both buttons are locked once the spin starts, so neither can be pressed again
                // during it.
                StartScroll();
                ui.btn_collect.touchable = ui.btn_multi.touchable = false;
            }
            else
            {
                // If the ad fails, both buttons stay active and the wheel keeps idling.
                GameHelper.ShowVideoAd("RewardBox", isSuccess =>
                {
                    if (isSuccess)
                    {
                        StartScroll();
                        ui.btn_collect.touchable = ui.btn_multi.touchable = false;
                    }
                });
            }
        }


        #endregion
        #region 滚动估计
        private void StartScroll()
        {
            // Replacing the click handler makes later presses do nothing. The faster t0 and
            // scroll_type 2 take effect at the next Scroll call.
            ui.btn_multi.SetClick(() => { }, false, true);
            (ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale = 5;
            scroll_type = 2;
            //自动滚动
        }

        private void Scroll()
        {
            // Idle mode advances one step, relabels all eight items, refreshes the title through
            // t1, and replays t0 to keep looping.
            if (scroll_type == 1)
            {
                scroll_number++;
                rate_list.Clear();
                for (int i = 0; i < 8; i++)
                {
                    // Example: scroll_number 2 with five boosts gives boost indexes
                    // 2,3,4,0,1,2,3,4.
                    rate_list.Add(boost_array[(scroll_number + i) % boost_array.Length]);
                }

                for (int i = 0; i < list_1.Count; i++)
                {
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + rate_list[i];
                }

                string src = "(";
                // This string is built before t1 plays, from rate_idnex's current value; the
                // callback then only advances the index.
                string rewards = GameHelper.getChString(cash_num * boost_array[rate_idnex % boost_array.Length]);
                ((wheel_)ui.wheel.GetChild("wheel_")).t1.Play(() =>
                {
                    rate_idnex++;
                    ui.btn_multi.title = src + rewards + ")";
                });


                ((wheel_)ui.wheel.GetChild("wheel_")).t0.Play(Scroll);
            }
            else
            {
                scroll_number++;
                rate_list.Clear();

                for (int i = 0; i < 8; i++)
                {
                    rate_list.Add(boost_array[(scroll_number + i) % boost_array.Length]);
                }

                //如果速度变慢而且最终的结果，那就结束了

                if ((ui.wheel.GetChild("wheel_") as wheel_).t0.timeScale < 2 &&
                    list_1[4].text_rate.text == "X" + rate)
                {
                    // The spin stops once t0 runs below time scale 2 and item 4, which still shows
                    // the previous step's label, reads the rolled rate. The reward is then granted
                    // at that rate and the free-claim count is raised and saved.
                    ctrl.GetReward(rate);
                    CtrlCloseUI();
                    SaveData.GetSaveObject().LargeRewardNum++;
                    SaveData.SaveDataFunc();

                    // The reward box close message is dispatched 1.5 s later.
                    DOVirtual.DelayedCall(1.5f, () =>
                    {
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.RewardboxUI_Close,
                            null);
                    });
                    return;
                }


                for (int i = 0; i < list_1.Count; i++)
                {
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + rate_list[i];
                }

                // Each pass that does not stop replays t0 and lowers its time scale by 0.3. From 5
                // it drops below 2 after eleven passes (1.7), and from then the wheel stops at the
                // first pass where item 4 shows the rate.
                string src = "(";

                ((wheel_)ui.wheel.GetChild("wheel_")).t1.Play(() =>
                {
                    rate_idnex++;

                    ui.btn_multi.title = src + GameHelper.getChString(cash_num * boost_array[rate_idnex % boost_array.Length]) + ")";
                });

                ((wheel_)ui.wheel.GetChild("wheel_")).t0.Play(Scroll);

                ((wheel_)ui.wheel.GetChild("wheel_")).t0.timeScale =
                    ((wheel_)ui.wheel.GetChild("wheel_")).t0.timeScale - 0.3f;
            }
        }
        #endregion
    }
}

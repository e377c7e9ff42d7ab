/*
 * Shows a reward popup for a GiftData whose parallel type and reward lists give each gift's kind
 * and amount. OnOpenBefore stores the data, and InitView shows the coin, undo, move-out and
 * refresh nodes that the data contains and wires two buttons. The claim button grants the base
 * amounts. The multiply button grants double, but only after a successful video ad. Both paths
 * call getReward, which adds items to the saved counts and records the coin total, then
 * playCoinAni, which either closes at once when there is no coin or dispatches a coin fly and
 * closes when it completes.
 */
namespace GartaZa
{
    using FairyGUI;
    using FGUI.bkg_reward_new;
    using System;
    using DG.Tweening;
    using UnityEngine;

    public class RewardMulNewUI : BaseUI
    {
        private RewardMulNewUICtrl ctrl;
        private RewardMulNewModel model;

        private com_reward_mul ui;
        private Action closeCallback;

        /// <summary>
        /// Set from the open argument; type[i] and reward[i] describe the same gift, so both lists
        /// are read with one shared index.
        /// </summary>
        private GiftData rewardInfo;
        /// <summary>
        /// Set by InitView when any entry is a coin; playCoinAni uses it to choose between closing
        /// at once and running the coin fly.
        /// </summary>
        private bool hasCoin = false;
        /// <summary>
        /// Coin amount after the multiplier; getReward writes it and playCoinAni reads it, so
        /// getReward has to run first.
        /// </summary>
        private decimal m_coinReward;
        /// <summary>
        /// Guards playCoinAni so the coin reward is dispatched at most once per popup instance.
        /// </summary>
        private bool isget = false;

        public RewardMulNewUI(RewardMulNewUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "RewardMulNewUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "bkg_reward_new";
            uiInfo.assetName = "com_reward_mul";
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
        }

        protected override void OnBind()
        {
            this.ui = this.baseUI as com_reward_mul;
        }

        protected override void OnOpenBefore(object args)
        {
            // The argument must be a GiftData, or the cast throws before the view is built.
            rewardInfo = (GiftData)args;
            InitView();
        }

        protected override void OnOpen(object args)
        {
           
        }

        private void InitView()
        {
            // Every node starts hidden, and only the gift types found in the data are shown; a
            // type that matches no branch shows nothing.
            ui.node_coin.visible = false;
            ui.node_undo.visible = false;
            ui.node_move_out.visible = false;
            ui.node_refresh.visible = false;

            ui.add_undo.visible = false;
            ui.add_move_out.visible = false;
            ui.add_refresh.visible = false;

            for (int i = 0; i < rewardInfo.type.Count; i++)
            {
                if (rewardInfo.type[i] == (int)GiftType.coin)
                {
                    hasCoin = true;
                    ui.node_coin.visible = true;
                    // Each matched entry shows its base amount, so a reward of 3 displays "x3"; if
                    // a type appears twice, the later entry's text wins.
                    ui.node_coin.GetChild("lab_num").text = "x" + rewardInfo.reward[i].ToString();

                }
                else if (rewardInfo.type[i] == (int)GiftType.undo)
                {
                    ui.node_undo.visible = true;
                    ui.node_undo.GetChild("lab_num").text = "x" + rewardInfo.reward[i].ToString();

                    ui.add_undo.visible = true;
                    ui.add_undo.GetChild("lab_num").text = "x" + rewardInfo.reward[i].ToString();
                }
                else if (rewardInfo.type[i] == (int)GiftType.move_out)
                {
                    ui.node_move_out.visible = true;
                    ui.node_move_out.GetChild("lab_num").text = "x" + rewardInfo.reward[i].ToString();

                    ui.add_move_out.visible = true;
                    ui.add_move_out.GetChild("lab_num").text = "x" + rewardInfo.reward[i].ToString();
                }
                else if (rewardInfo.type[i] == (int)GiftType.refresh)
                {
                    ui.node_refresh.visible = true;
                    ui.node_refresh.GetChild("lab_num").text = "x" + rewardInfo.reward[i].ToString();

                    ui.add_refresh.visible = true;
                    ui.add_refresh.GetChild("lab_num").text = "x" + rewardInfo.reward[i].ToString();
                }
            }

            // Nothing happens unless the ad reports success, so a failed or skipped ad leaves both
            // buttons active.
            CommonExpand.SetClick(ui.btn_mul, () => {
                GameHelper.ShowVideoAd("reward_lobby", (isSuccess) => {
                    if (isSuccess)
                    {
                        // Replaces both handlers with empty ones before granting, so neither
                        // button can grant the reward a second time.
                        CommonExpand.SetClick(ui.btn_claim, () => { }, false);
                        CommonExpand.SetClick(ui.btn_mul, () => { }, false);
                        GameHelper.ShowTips("claim_succ", true);
                        // A rate of 2 doubles every amount: an undo reward of 3 adds 6 to the
                        // saved count and relabels the add node "x6".
                        getReward(2);
                        playCoinAni();
                        ui.ani_group.visible = true;
                        // The animation group is visible only while transition t0 plays; its
                        // completion callback hides it again.
                        ui.t0.Play(() => ui.ani_group.visible = false);
                    }
                });
            });
            
            CommonExpand.SetClick(ui.btn_claim, () => {
                CommonExpand.SetClick(ui.btn_claim, () => { }, false);
                CommonExpand.SetClick(ui.btn_mul, () => { }, false);
                getReward();
                playCoinAni();;
                // Only the claim path bumps the interstitial ad counter, and it does so two
                // seconds later.
                DOVirtual.DelayedCall(2f, () => {
                    GameHelper.addInterAdnumber();
                });
                ui.ani_group.visible = true;
                ui.t0.Play(() => ui.ani_group.visible = false);
                
            });
        }

        /// <summary>
        /// Adds each item gift times rate to the saved count through GameHelper, using item index 1
        /// for undo, 0 for move-out and 2 for refresh. The reward is cast to int before it is
        /// multiplied. Coins are not granted here; the product is stored in m_coinReward for
        /// playCoinAni.
        /// </summary>
        private void getReward(int rate = 1)
        {
            for (int i = 0; i < rewardInfo.type.Count; i++)
            {
                if (rewardInfo.type[i] == (int)GiftType.coin)
                {
                    m_coinReward = rewardInfo.reward[i] * rate;

                }
                else if (rewardInfo.type[i] == (int)GiftType.undo)
                {
                    int value = GameHelper.GetItemNumber(1) + (int)rewardInfo.reward[i] * rate;
                    GameHelper.SetItemNumber(1, value);
                    ui.add_undo.GetChild("lab_num").text = "x" + (rewardInfo.reward[i] * rate).ToString();

                }
                else if (rewardInfo.type[i] == (int)GiftType.move_out)
                {
                    int value = GameHelper.GetItemNumber(0) + (int)rewardInfo.reward[i] * rate;
                    GameHelper.SetItemNumber(0, value);
                    ui.add_move_out.GetChild("lab_num").text = "x" + (rewardInfo.reward[i] * rate).ToString();

                }
                else if (rewardInfo.type[i] == (int)GiftType.refresh)
                {
                    int value = GameHelper.GetItemNumber(2) + (int)rewardInfo.reward[i] * rate;
                    GameHelper.SetItemNumber(2, value);
                    ui.add_refresh.GetChild("lab_num").text = "x" + (rewardInfo.reward[i] * rate).ToString();

                }
            }


        }

        //金币飞的动画
        private void playCoinAni()
        {
            // With no coin there is nothing to animate, so the close message goes out and the
            // popup closes at once.
            if (!hasCoin)
            {
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.rewardMul_close, null);
                CtrlCloseUI();
                return;
            }
            if (isget)return;
            else isget = true;

            RewardData rewardData = new RewardData();
            int coinType = (int)GiftType.coin;
            // The coin flies from the multiply button, whichever button was pressed, to a point 30
            // units off the node_end center on each axis.
            Vector2 endPos = GameHelper.GetUICenterPosition(ui.node_end, true);

            RewardSingleData coin = new RewardSingleData
                (coinType, m_coinReward, RewardOrigin.Play)
            {
                startPosition = GameHelper.GetUICenterPosition(ui.btn_mul, true),
                endPosition = new Vector2(endPos.x + 30, endPos.y + 30)
            };

            rewardData.AddReward(coin);

            // The combined flags make the reward both change the displayed value and play the fly.
            rewardData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;

            // The popup closes only if the completion reports success, 0.7 seconds later, after
            // the gold and item refresh messages; on failure it stays open with both buttons
            // already disabled.
            rewardData.AddCompleted((success) => {
                if (success)
                {
                    DOVirtual.DelayedCall(0.7f, () => {
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Gold_refresh, null);
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Sheep_item_refresh, null);
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.rewardMul_close, null);
                        CtrlCloseUI();
                    });
                }
            });
            // Dispatches the reward to GameMsg.GetReward listeners; the popup closes only through
            // the completion callback registered above.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, rewardData);
        }
    }
}

/*
 * Popup offering gold for watching a video ad. On opening it loads the TurnOffRewards config,
 * draws one entry by weight and wires the receive and close buttons. The label shows the largest
 * quantity in the config, while the gold actually granted is the drawn entry's quantity. After a
 * successful ad the reward goes out through GameMsg.GetReward with a value-change and fly display,
 * and the popup closes once that reward reports completion. The close button leaves without any
 * reward.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FGUI.ZM_AddCell_12;
using Spine.Unity;
using UnityEngine;


namespace GartaZa
{
    public class GoldRewardUI : BaseUI
    {
        private GoldRewardUICtrl ctrl;
        
        
        private GoldRewardModel model;
        
        private com_goldreward ui;
        /// <summary>
        /// Reward table, loaded from config again on every opening.
        /// </summary>
        private List<TurnOffRewards> turn_list;
        

        public GoldRewardUI(GoldRewardUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "GoldRewardUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_AddCell_12";
            uiInfo.assetName = "com_goldreward";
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
         
            this.ui = this.baseUI as com_goldreward;
        }

        protected override void OnOpenBefore(object args)
        {

            turn_list = ConfigSystem.GetConfig<TurnOffRewards>();
            InitView();
            CommonExpand.SetClick(ui.btn_close, () =>
            {
                GameHelper.addInterAdnumber();
                CtrlCloseUI();
            });
            
        }
        private void InitView()
        {
            var allweight = 0;
            float allnum = 0;
            // One pass sums the weights for the draw and finds the largest quantity for the label.
            for (int i = 0; i < turn_list.Count; i++)
            {
                allweight += turn_list[i].weight;
                if (turn_list[i].quantity > allnum)
                {
                    allnum = turn_list[i].quantity;
                }
            }

            // With weights {70,30} the roll spans 0 to 99; a roll of 80 passes 70 and lands under
            // 100, picking the second entry.
            int rate = UnityEngine.Random.Range(0, allweight);
            int accumulatedWeight = 0;
            TurnOffRewards reward = null;
            for (int i = 0; i < turn_list.Count; i++)
            {
                accumulatedWeight += turn_list[i].weight;
                if (rate < accumulatedWeight)
                {

                    reward = turn_list[i];
                    break;



                }

                
            }

            // If no entry matched, for example when every weight is zero, the first entry is used.
            if (reward==null)
            {
                reward = turn_list[0];
            }
            ui.text_goldnum.text = allnum.ToString();

            CommonExpand.SetClick(ui.btn_receive, () =>
            {
                GameHelper.ShowVideoAd("TurnOffRewards", (result) =>
                {
                    if (result)
                    {
                        // The handler is swapped for an empty one so the reward cannot be granted
                        // twice while it flies.
                        CommonExpand.SetClick(ui.btn_receive, () =>
                        {
                        
                        });
                        decimal gold = (decimal)reward.quantity;
                        // The reward flies from the gold label to the end_point element.
                        Vector2 start_pos = GameHelper.GetUICenterPosition(ui.text_goldnum);
                        Vector2 end_pos = GameHelper.GetUICenterPosition(ui.end_point);
                        RewardData apiData = new RewardData();
                        RewardSingleData rewardData=new RewardSingleData(101,
                            (decimal)gold, RewardOrigin.AdTask, 0) {
                            startPosition = start_pos,
                            endPosition = new Vector2(end_pos.x, end_pos.y),
                        };
                        apiData.AddReward(rewardData);
                        apiData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;
                        // Closing waits for the reward's completion callback, so the popup stays
                        // up during the fly animation.
                        apiData.AddCompleted((isScu) =>
                        {
                            CtrlCloseUI();
                        });
                        BaseDispatcher<GameDispatcher,uint,object>.Instance.Dispatch(GameMsg.GetReward,apiData);
                        
                    }
                    
                });
            });
          
            
           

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
    }
}

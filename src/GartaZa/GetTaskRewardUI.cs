/*
 * Reward popup for a finished task, where the player either claims the base amount or spins a
 * multiplier wheel. OnOpenBefore reads the ScrollItemData and draws the final boost by weight into
 * rate before the wheel ever moves. InitView then starts two transitions on the wheel: t0 ends in
 * Scroll, which keeps the loop going, and t1 advances the multiplier preview. StartScroll speeds
 * t0 up and switches scroll_type. From then on each Scroll lap slows the wheel until it is slow
 * enough and slot 4 shows the pre-drawn boost, then pays rewardNum times that boost and closes.
 */
using System.Collections.Generic;
using FairyGUI;
using FGUI.LG_Common;
using FGUI.ZM_Tasks_13;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;


namespace GartaZa
{
    public class GetTaskRewardUI : BaseUI
    {
        private GetTaskRewardUICtrl ctrl;
        
        
        private GetTaskRewardModel model;
        
        private com_task_reward ui;
        private System.Action closeCallback;
        
        /// <summary>
        /// Base reward from ScrollItemData.rewards; every payout is this value, multiplied or not.
        /// </summary>
        private int rewardNum;
        private List<item_wheel> list_1;
        /// <summary>
        /// Laps the wheel has turned; it offsets both the boost and the type state each slot shows.
        /// </summary>
        private int scroll_number=0;
        /// <summary>
        /// Boost drawn once per opening; a spin ends only when slot 4 displays this value.
        /// </summary>
        private int rate;
        /// <summary>
        /// Index into boostList for the btn_mult preview. It starts at 3 and grows on every t1
        /// completion, wrapped by the list length when read.
        /// </summary>
        private int rate_idnex=3;
        
        private  int[] boostList;
        private  int[] weightList;
        /// <summary>
        /// Buffer refilled each lap with the eight boosts the slots should show.
        /// </summary>
        private List<int> rate_list=new List<int>();
        /// <summary>
        /// 1 while the wheel idles in its loop, 2 once the player has started a spin.
        /// </summary>
        private int scroll_type = 1;
        
        public GetTaskRewardUI(GetTaskRewardUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "GetTaskRewardUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Tasks_13";
            uiInfo.assetName = "com_task_reward";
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
            
            // SetFx received closeCallback by reference when the win effect was created, so
            // whatever it stored there runs when the popup closes.
            closeCallback?.Invoke();
        }

        protected override void OnBind()
        {
            this.ui = this.baseUI as com_task_reward;
        }

        protected override void OnOpenBefore(object args)
        {
            // Without ScrollItemData the whole setup, including the button handlers and the wheel,
            // is skipped.
            if (args==null)
            {
                
                return;
            }
            var data = (ScrollItemData) args;
            
            weightList = data.weight;
            boostList = data.Boost;
            rewardNum = data.rewards;
            // The payout boost is fixed here, before any spin, so the animation only decides when
            // to stop, not what is paid.
            rate = GetRandomBoost();
            var effect = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(baseUI.GetChild("bg_parent") as GGraph,Fx_Type.fx_win,ref closeCallback);
            effect.state.SetAnimation(0,"out",true);
            InitView();

            var num = data.rewards;
            ui.text_award.text = num.ToString();
            ui.btn_claim.title = num.ToString();
            CommonExpand.SetClick(ui.btn_claim,()=>
            {
                GameHelper.addInterAdnumber();
                // Claim pays only the unmultiplied rewardNum, then asks the controller layer to
                // close this popup.
                BaseDispatcher<GameDispatcher,uint,object>.Instance.Dispatch(GameMsg.GetTaskReward,rewardNum);
                
                
                
                BaseDispatcher<UICtrlDispatcher,uint,object>.Instance.Dispatch(UICtrlMsg.GetTaskRewardUI_Close);

            });
            // LargeRewardNum counts free spins already used; while it is below the configured
            // FreeClaims the multiplier button is switched to state 1.
            if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
            {

               (ui.btn_mult as FGUI.ZM_Common_01.btn_claim3).state.selectedIndex = 1;
            }
            CommonExpand.SetClick(ui.btn_mult, () =>
            {
                // A free spin is counted and saved at once; once they run out, a spin needs a
                // successful video ad. Both buttons are then made untouchable so nothing else can
                // be claimed while the wheel turns.
                if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
                {
                    StartScroll();
                    SaveData.GetSaveObject().LargeRewardNum++;
                    SaveData.SaveDataFunc();
                    ui.btn_claim.touchable =ui.btn_mult.touchable = false;
                }
                else
                {
                    GameHelper.ShowVideoAd("TaskReward", (isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            StartScroll();
                            ui.btn_claim.touchable =ui.btn_mult.touchable = false;
                        }
                        
                    });
                }
               
                
                
            });
            if (SingletonUnity<AudioManager>.Instance.IsOpenEffect) 
            {
   
                SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("Victoriously");
            }
                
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
            var itemWheel = (wheel_) ui.wheel.GetChild("wheel_");
            itemWheel.t0.Play( Scroll);
            itemWheel.t1.Play( () =>
            {
                rate_idnex++;
                // Preview is rewardNum times the boost at rate_idnex, and the modulo wraps the
                // index: with five boosts, index 7 reads boostList[2].
                ui.btn_mult.title = (rewardNum * boostList[rate_idnex%boostList.Length]).ToString();
            });
            
            // This first preview reads boostList[3] unwrapped, so boostList needs at least four
            // entries.
            ui.btn_mult.title = (rewardNum * boostList[rate_idnex]).ToString();

            list_1 = new List<item_wheel>()
            {
                itemWheel.item_0, itemWheel.item_1, itemWheel.item_2, itemWheel.item_3, itemWheel.item_4,
                itemWheel.item_5, itemWheel.item_6, itemWheel.item_7,
            };
            for (int i = 0; i < list_1.Count; i++)
            {
               
                // Slot types cycle through three states, shifted by one each lap so the pattern
                // appears to move.
                list_1[i].type.selectedIndex = (i+scroll_number) % 3;
                list_1[i].text_rate.text = "X" + boostList[i%boostList.Length].ToString();
            }


        }
         private void StartScroll()
         {
             // An empty handler replaces the spin action so repeated taps cannot start another
             // spin.
             CommonExpand.SetClick(ui.btn_mult, () =>
             {
                 
             });
             
             var itemWheel = (wheel_) ui.wheel.GetChild("wheel_");
             // Five times speed. Scroll takes 0.3 off per lap, so about ten laps pass before the
             // speed drops under 2 and stopping becomes possible.
             itemWheel.t0.timeScale = 5f;
             scroll_type = 2;
         }
        private void Scroll()
        {
            // Idle mode: advance one position, refresh the slots and restart both transitions so
            // the loop runs until StartScroll.
            if (scroll_type == 1)
            {
                scroll_number++;
                rate_list.Clear();
                for (int i = 0; i < 8; i++)
                {
                    // Slot i shows boostList[(scroll_number + i) mod length]. With five boosts and
                    // scroll_number 3, slot 0 shows boostList[3] and slot 4 shows boostList[2].
                    rate_list.Add( boostList[(scroll_number+i) %boostList.Length]);
                }
                for (int i = 0; i < list_1.Count; i++)
                {
               
                    list_1[i].type.selectedIndex = (i+scroll_number) % 3;
                    list_1[i].text_rate.text = "X" +rate_list[i].ToString();
                }
                var itemWheel = (wheel_) ui.wheel.GetChild("wheel_");
                itemWheel.t1.Play( () =>
                {
                    rate_idnex++;
                    ui.btn_mult.title = GameHelper.Get101Str(rewardNum * boostList[rate_idnex%boostList.Length]);
                });
                itemWheel.t0.Play(Scroll);
                
                return;
            }
            scroll_number++;
            rate_list.Clear();
            for (int i = 0; i < 8; i++)
            {
                rate_list.Add( boostList[(scroll_number+i) %boostList.Length]);
            }
            var itemWheel1 = (wheel_) ui.wheel.GetChild("wheel_");
           
            // Slot 4 still holds the previous lap's text here, since the slots are refreshed only
            // in the else branch. Example: rewardNum 100 with rate 5 pays 500.
            if (itemWheel1.t0.timeScale < 2 && list_1[4].text_rate.text == "X"+rate.ToString())
            { 
                Debug.Log("开始领取2---------------"+rewardNum+" "+rate);
                
                    int getCash = (rewardNum * rate);
                    BaseDispatcher<GameDispatcher,uint,object>.Instance.Dispatch(GameMsg.GetTaskReward,getCash);
                    CtrlCloseUI();
                    return;

            }
            else
            {
                for (int i = 0; i < list_1.Count; i++)
                {
               
                    list_1[i].type.selectedIndex = (i+scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + rate_list[i].ToString();
                }
                itemWheel1.t1.Play( () =>
                {
                    rate_idnex++;
                    ui.btn_mult.title = GameHelper.Get101Str(rewardNum * boostList[rate_idnex%boostList.Length]);
                });
                itemWheel1.t0.Play( Scroll);
                var itemWheel2 = (wheel_) ui.wheel.GetChild("wheel_");
                // Each lap removes 0.3 from t0's speed, so the wheel visibly slows toward the
                // stopping check.
                itemWheel2.t0.timeScale = itemWheel2.t0.timeScale - 0.3f;
                
            }


        }
        
        


        /// <summary>
        /// Weighted draw over weightList and boostList, read as parallel arrays. Example: weights
        /// {50,30,20} with boosts {2,3,5} give a total of 100. A roll of 65 passes 50 and falls
        /// under 80, returning 3.
        /// </summary>
        public int GetRandomBoost()
        {
            int totalWeight = 0;
            for (int i = 0; i < weightList.Length; i++)
            {
                totalWeight = totalWeight + weightList[i];
            }

            int recordRandomBoost = 0;
            // The integer overload of Random.Range excludes its maximum, so rolls run from 0 to
            // totalWeight minus 1 and each entry wins with probability weight over total.
            int rate = UnityEngine.Random.Range(0, totalWeight);
            int accumulatedWeight = 0;

            for (int i = 0; i < weightList.Length; i++)
            {
                accumulatedWeight += weightList[i];
                if (rate < accumulatedWeight)
                {
                    return boostList[i];
                }
            }

            // Reached when no range holds the roll, as when the weights sum to zero, giving a
            // boost of 0.
            return recordRandomBoost;
        }

    }
}

/*
 * Runs a fifteen-day sign-in popup: buttons btn_1 to btn_15 show the rows of the SignDailyReward
 * config by index. DataMgr.SignState holds one timestamp per claim. Its count is the number of
 * days claimed, and its last entry decides whether today was already claimed. RefreshView sets
 * each button's state and arms the shared collect button only for the next unclaimed day. A tap
 * waits 0.3 s, dispatches GetReward with that day's items, and on success appends the current time
 * to SignState, saves it and redraws.
 */
using FGUI.ZM_Sign_06;
using FGUI.ZM_Common_01;
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using PrivoVel.Common.Extensions;
using Spine.Unity;
using UnityEngine;
using Screen = UnityEngine.Screen;
namespace GartaZa
{
    public class SignInViewModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
            
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }
    }
    
    public class SignInViewUI : BaseUI
    {
        /// <summary>
        /// Bounds both the button lookup and the signList reads, so the config needs at least 15
        /// rows and the layout needs btn_1 to btn_15.
        /// </summary>
        private int _signNum = 15;
        private SignInViewUICtrl ctrl;
        private SignInViewModel model;
        private com_sign_in ui;
        private readonly List<SignDailyReward> signList = ConfigSystem.GetConfig<SignDailyReward>();
        
        private readonly List<btn_sign> btnSignList = new List<btn_sign>();
        
        private Action closeCallback;
        private List<SkeletonAnimation> sign_anims = new List<SkeletonAnimation>(); 
        public SignInViewUI(SignInViewUICtrl ctrl) : base(ctrl)
        {
            uiName = "SignInViewUI";
            this.ctrl = ctrl;
        }
        
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Sign_06";
            uiInfo.assetName = "com_sign_in";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            GameHelper.showGameUI = true;
        }

        protected override void OnBind()
        {
            ui = baseUI as com_sign_in;
        }

        protected override void OnOpenBefore(object args)
        {
            // Moves the gold bar down by the safe-area inset.
            if (Screen.safeArea.y != 0)
                ui.com_gold.y += Screen.safeArea.y;
            // Children are named from btn_1, so list slot i holds btn_{i+1}. A missing or
            // differently typed child is stored as null.
            for (var i = 0; i < _signNum; i++)
                btnSignList.Add(ui.GetChild($"btn_{i + 1}") as btn_sign);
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

        /// <summary>
        /// Pads animList with nulls until index is valid, then creates an effect only for an empty
        /// slot, so repeated calls reuse it. With 2 entries and index 4, three nulls are added and
        /// slot 4 is filled. closeCallback is passed to SetFx by ref.
        /// </summary>
        private void SetListHasAnimation(List<SkeletonAnimation> animList, int index, GGraph parent, Fx_Type fxType)
        {
            while (index >= animList.Count)
                animList.Add(null);
            if (animList[index] == null)
                animList[index] = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(parent, fxType,ref closeCallback);
        }
        #region private functions

        private void InitView()
        {
            Debug.Log($"signList.Count:{signList.Count}");
            for (var i = 0; i < _signNum; i++) RefreshView(i);
            // N0 adds group separators and no decimals, so 12345 shows as 12,345 under an English
            // culture.
            ui.com_gold.GetChild("text_gold").text = $"{DataMgr.Coin.Value:N0}";
            ui.close.SetClick(CtrlCloseUI);
        }

        private void RefreshView(int index)
        {
            // Button states are 0 plain, 2 every fifth day, 3 claimed and 1 claimable today, with
            // later assignments overriding earlier ones.
            Debug.Log($" index ========== :{index}");
            var item = btnSignList[index];
            item.state.selectedIndex = 0;
            item.title = signList[index].id.ToString() ?? "";
            item.touchable = false;

             // Shows only the first quantity, formatted by Get102Str when the gift switch is on
             // and by Get101Str otherwise.
             item.reward_num.text = GameHelper.IsGiftSwitch()?GameHelper.Get102Str(signList[index].quantity[0]): GameHelper.Get101Str(signList[index].quantity[0]);

            // Indices 4, 9 and 14, which are days 5, 10 and 15, get state 2.
            if (index % 5 == 4)
                item.state.selectedIndex = 2;
            var signInList = DataMgr.SignState.Value;
            var count = signInList.Count;
            var isSame = true;
            // With no claims isSame stays true; otherwise it tells whether the last claim time
            // falls today.
            if (count > 0) isSame = GameHelper.InToday(signInList[count - 1], 0, true);

            item.is_gift.selectedIndex = GameHelper.IsGiftSwitch() ? 1 : 0;
                
            // The count claims cover indices 0 to count-1.
            if (index < count)
            {
                item.state.selectedIndex = 3;
            }
            else if (index == count)
            {
                // Only the next unclaimed day touches the collect button. It defaults to state 1
                // and is armed only if nothing was claimed today: 3 claims with the last one today
                // leave day 4 waiting, while a last claim yesterday makes it claimable. Once all
                // 15 are claimed no index matches, and the button keeps whatever it had.
                ui.btn_collect.state.selectedIndex = 1;
                if (!(count > 0 && isSame))
                {
                    item.state.selectedIndex = 1;
                    ui.btn_collect.state.selectedIndex = 0;
                    ui.btn_collect.touchable = true;
                    item.isCloseClickAnim = true;
                    ui.btn_collect.SetClick(() =>
                    {
                        SetBtnClick(index);
                       
                    });
                }
            }
        }

        private void SetBtnClick(int index)
        {
            // Clearing the handlers and turning touch off right away stops a second tap during the
            // 0.3 s delay from claiming twice. The start position is read before the delay.
            ui.btn_collect.onClick.Clear();
            ui.btn_collect.touchable = false;
            var startPos = GameHelper.GetUICenterPosition(ui.btn_collect);
            DOVirtual.DelayedCall(0.30f, () =>
            {
                ui.btn_collect.state.selectedIndex = 1;
                GetSignInReward(signList[index],startPos,ui.btn_collect,index);
            });
        }
        /// <summary>
        ///     领取签到奖励
        /// </summary>
        private void GetSignInReward(SignDailyReward vo,Vector2 startPos,GButton btnDay,int index)
        {
            GameHelper.addInterAdnumber();
            //发放奖励
            var data = new RewardData();
            // Loops over item1's length but reads quantity, so quantity needs at least as many
            // entries. The item1 values are not used: each reward gets id 102 with the gift switch
            // on and 101 otherwise.
            for (var i = 0; i < vo.item1.Length; i++)
            {
                var number = vo.quantity[i];
                 int itemId = 101;
                 if (GameHelper.IsGiftSwitch())
                 {
                     // The amount passed on is the result of Get102Reward or Get101Str read back
                     // with As<decimal>, not the raw quantity.
                     number = GameHelper.Get102Reward(number).As<decimal>();
                     itemId = 102;
                 }
                 else
                 {
                     number = GameHelper.Get101Str(vo.quantity[i]).As<decimal>();
                 }
                     
                var rewardData = new RewardSingleData(itemId, number, RewardOrigin.SignIn,index)
                {
                    startPosition = startPos,
                    endPosition = new Vector2(ui.com_gold.x - 150f, ui.com_gold.y - 136)
                };
                data.AddReward(rewardData);
            }

            // Rows flagged is_com_reward also show a dialog.
            if (vo.is_com_reward)
                data.displayType = RewardDisplayType.ValueChange | RewardDisplayType.Dialog |
                                   RewardDisplayType.RewardFly;
            else
                data.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;

            // is_double rows set the condition to None; other rows keep the RewardData default.
            if (vo.is_double) data.condition = RewardCondition.None;

            data.AddCompleted(isSuccess =>
            {
                if (isSuccess)
                {
                    // Appending the current time raises the claim count by one, so InitView moves
                    // the claimable day forward and the isSame check blocks a second claim today.
                    // The gold text then counts up by quantity[0] with id 101.
                    DataMgr.SignState.Value.Add(GameHelper.GetNowTime());
                    DataMgr.SignState.Save();
                    InitView();
                    SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("dailyBonus_collect");
                    //需要获得当前金币数量
                    CommonHelper.ShowNumAnim(ui.com_gold.GetChild("text_gold") as GTextField,
                        vo.quantity[0], 101);
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshRedDot);
                }
                else
                {
                    // On failure the view is redrawn, which re-arms the collect button for the
                    // same day.
                    InitView();
                }
            });
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, data);
        }
        
        #endregion
    }
}

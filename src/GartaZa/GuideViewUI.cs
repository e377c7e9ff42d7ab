/*
 * Novice guide start screen shown on the loading layer, without a mask. After a 0.7 second timer
 * it reveals the start button and plays a looping idle hand animation under finger_parent.
 * Pressing start sets DataMgr.NoviceGuide to true and GameHelper.gameType to 0, dispatches
 * OpenGame and closes the screen.
 */
using System;
using DG.Tweening;
using FairyGUI;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace GartaZa
{
    public class GuideViewUI : BaseUI
    {
        private GuideViewUICtrl ctrl;
        
        
        private GuideViewModel model;
        
        private FGUI.ZM_Novice_21.com_guide ui;
        protected GProgressBar pb_loading;
        private Tweener tweener;
        protected int currValue = 0;
        private System.Action closeCallback;

        

        public GuideViewUI(GuideViewUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "GuideViewUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Novice_21";
            uiInfo.assetName = "com_guide";
            uiInfo.layerType = UILayerType.Loading;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            
        }

        protected override void OnBind()
        {
         
            this.ui = this.baseUI as FGUI.ZM_Novice_21.com_guide;
        }

        protected override void OnOpenBefore(object args)
        {

            // The start button and hand appear only after 0.7 seconds, not as soon as the screen
            // opens.
            TimerHelper.mEasy.AddTimer(0.7f, () =>
            {
                ui.btn_new_start.visible = true;
                 // The hand effect is created on the timer, so it exists only if the screen is
                 // still open when the delay ends.
                 var old_hand = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.finger_parent,Fx_Type.fx_hand_pre,ref closeCallback);
                 old_hand.state.SetAnimation(0,"idle",true);
                 
            });
            CommonExpand.SetClick(ui.btn_new_start, () =>
            {
                
                // The guide flag and game type are set before OpenGame is dispatched, so both are
                // in place when the message goes out.
                DataMgr.NoviceGuide.Value = true;
                GameHelper.gameType = 0;
                BaseDispatcher<GameDispatcher,uint,object>.Instance.Dispatch(GameMsg.OpenGame);
                CtrlCloseUI();

            }  );
            
        }

        protected override void OnOpen(object args)
        {
        }
    }
}

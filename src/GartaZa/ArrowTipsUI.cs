/*
 * Popup that offers a prop in exchange for a rewarded video. The int passed as args selects the
 * view state and, offset by 5, the slot in NewWatchCd that holds that prop's cooldown end. While
 * the popup is open, UpdateCd runs on each HallManager second tick to lock the watch button and
 * show the remaining time. A successful ad sets the cooldown, dispatches UseProps with the state
 * and closes the popup.
 */
using DG.Tweening;
using FGUI.Arrow_game;
using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    public class ArrowTipsUI : BaseUI
    {
        private ArrowTipsUICtrl ctrl;
        private ArrowTipsModel model;

        private com_tips ui;
      
        private int state_;

        public ArrowTipsUI(ArrowTipsUICtrl ctrl) : base(ctrl)
        {
            uiName = "ArrowTipsUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "Arrow_game";
            uiInfo.assetName = "com_tips";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedUIMask = true;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
            


        }

        protected override void OnInit()
        {
            
        }

        protected override void OnClose()
        {
            Dispatcher.Dispatch(GameMsg.StopArrowTouch,true);
            CommonHelper.FadeOut(ui, 0.3f, 0);
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent-=UpdateCd;
        }

        protected override void OnBind()
        {
            ui = baseUI as com_tips;
        }

        protected override void OnOpenBefore(object args)
        {
            Dispatcher.Dispatch(GameMsg.StopArrowTouch,false);
            if (args != null)
            {
                InitView((int)args);
                // Assigned after InitView, yet the handler still sees it because state_ is read
                // only when the ad callback fires. Example: args 1 gives slot 6.
                state_ = (int)args + 5;
            }
            
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent+=UpdateCd;
            // Called once right away so the button is correct before the first tick; OnClose
            // removes the subscription.
            UpdateCd();
            // The piggy-bank icon appears only when the gift switch is on and PiggyBankSwitch is
            // 1; nothing here hides it again.
            if (GameHelper.IsGiftSwitch() && ConfigSystem.GetCommonConf().PiggyBankSwitch == 1) {
                ui.btn_watch.img_saveingpot.visible = true;
            }
            
        }
        protected override void OnOpen(object args)
        {
            CommonHelper.FadeIn(ui, 0.3f, 0);
        }

        protected override void AddListener()
        {
           
        }

        protected override void RemoveListener()
        {
            
        }
        
        private void InitView(int type)
        {
            var state = type;
            Debug.Log($"tips state = {state} ");
            ui.state.selectedIndex = state;
            ui.btn_watch.SetClick(delegate
            {
                // State 1 passes the deletePop ad key and every other state passes HintPop.
                GameHelper.ShowVideoAd(state==1?"deletePop" : "HintPop", isSuccess => {
                    if (isSuccess)
                    {
                        Debug.Log($"isSuccess tips state = {state} ");
                        GameHelper.SetWatchCd(state_);
                        Dispatcher.Dispatch(GameMsg.UseProps,state);
                        CtrlCloseUI();
                    }
                });
            },false);

            ui.btn_close.SetClick(CtrlCloseUI , false);
        }

        private void UpdateCd()
        {
            var button = ui.btn_watch;
            // Example: a cooldown end of 1000 against a current time of 400 disables the button
            // and shows 600 formatted with CountDownType.Hour. Once the time reaches the end, the
            // button reads Use Item again.
            if (DataMgr.NewWatchCd.Value[state_]>System.Convert.ToInt32(GameHelper.GetNowTime(false)))
            {
                button.enabled = false;
                button.can.selectedIndex = 1;
                button.text.text = CommonHelper.TimeFormat(DataMgr.NewWatchCd.Value[state_] - System.Convert.ToInt32(GameHelper.GetNowTime(false)),CountDownType.Hour,"");
            }
            else
            {
                ui.btn_watch.enabled = true;
                button.can.selectedIndex = 0;
                button.text.text = "Use Item";
            }
        }
    }
}

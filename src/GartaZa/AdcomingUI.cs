/*
 * Shows a popup that counts down from 5 to 0 seconds, then closes itself and requests an
 * interstitial ad for the "interstitial_gameend" placement. OnBind casts the loaded component into
 * ui, and OnOpenBefore then builds the countdown, so binding must come first. The remove-ad button
 * opens the lucky pack window and pauses the countdown. A later GameMsg.pack_close message resumes
 * it through playAni.
 */
using System;
using System.Diagnostics;
using DG.Tweening;
using FairyGUI;
using Unity.VisualScripting;
using UnityEngine;
using Object = System.Object;

namespace GartaZa
{
    public class AdcomingUI : BaseUI
    {
        AdcomingUICtrl ctrl;
        AdcomingModel model;
        FGUI.ZM_Pack_16.com_adcoming ui;
        /// <summary>
        /// Countdown length in seconds. It is also the tween's start value, its duration and the
        /// first label text.
        /// </summary>
        private int time = 5;
        /// <summary>
        /// The single countdown tween. The button pauses it and playAni resumes it.
        /// </summary>
        private Tween tweer;
        
        public AdcomingUI(AdcomingUICtrl ctrl) : base(ctrl)
        {
            uiName = "AdcomingUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Pack_16";
            uiInfo.assetName = "com_adcoming";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit() 
        {
        }
        protected override void OnClose() { }
        protected override void OnBind() 
        {
            ui = baseUI as FGUI.ZM_Pack_16.com_adcoming;
        }
        protected override void OnOpenBefore(System.Object args)
        {
            InitView();
        }
        protected override void OnOpen(System.Object args) { }
        protected override void OnHide() { }
        protected override void OnDisplay(System.Object args) { }
        
        /// <summary>
        /// RemoveListener removes the same method group, so the two must stay paired for the
        /// handler to be dropped.
        /// </summary>
        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.pack_close, playAni);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.pack_close, playAni);
        }

        private void InitView()
        {
            // Set before the tween starts so the label shows 5 before the first update.
            ui.time_text.text = time.ToString();
            // Runs from 5 down to 0 over 5 seconds, about one unit per second. The int cast
            // truncates, so 3.99 shows as 3.
            tweer = DOVirtual.Float(time, 0,time , (value =>
            {
                ui.time_text.text = ((int)value).ToString();
            }));
            tweer.onComplete += () =>
            {
                CtrlCloseUI();
                GameHelper.ShowInterstitial("interstitial_gameend");
            };
            // Pausing rather than killing the tween means a resume continues from the paused value
            // instead of restarting at 5.
            ui.btn_removead.SetClick((() =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LuckyPackUI_Open,true );
                tweer.Pause();
            }), false, true);
        }
        private void playAni(object args)
        {
            tweer.Play();
        }
    }
}

/*
 * Shows an unlock popup with three looping Spine effects and a close button. Opening runs InitView
 * from OnOpenBefore, which places each effect under its own holder graph and binds the close
 * button to CtrlCloseUI. The same closeCallback delegate is passed by reference to all three SetFx
 * calls, and OnClose invokes whatever it holds at that point, which ties effect teardown to the
 * popup closing.
 */
using System;
using Spine;
using Spine.Unity;
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using FGUI.LG_Unlock;

namespace GartaZa {
    public class ChatUnlockUI : BaseUI {
        private ChatUnlockUICtrl ctrl;
        private ChatUnlockModel model;
        private com_chatUnlock ui;
        private Action closeCallback;
        public ChatUnlockUI(ChatUnlockUICtrl ctrl) : base(ctrl) {
            uiName = "ChatUnlockUI";
            this.ctrl = ctrl;
        }
        protected override void SetUIInfo(UIInfo uiInfo) {
            uiInfo.packageName = "LG_Unlock";
            uiInfo.assetName = "com_chatUnlock";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }
        protected override void OnInit() {

        }
        protected override void OnClose() {
            // Null-conditional because the field starts null and is only ever filled through the
            // ref arguments in InitView.
            closeCallback?.Invoke();
        }
        protected override void OnBind() {
            ui = baseUI as com_chatUnlock;
        }
        protected override void OnOpenBefore(object args) {
            
            InitView();
        }
        protected override void OnOpen(object args) {
           
        }
        protected override void OnHide() {

        }
        protected override void OnDisplay(object args) {

        }
        protected override void AddListener() {

        }
        protected override void RemoveListener() {

        }
        private void InitView() {
           var  _ = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.ani_parent,
				Fx_Type.fx_chatunlock, ref closeCallback);
				// Track 0 with loop set to true keeps each effect playing until the popup closes.
				_.state.SetAnimation(0, "animation", true);
           var  __ = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.ani_parent1,
				Fx_Type.fx_chatunlock1, ref closeCallback);
				__.state.SetAnimation(0, "animation", true);
           var  ___ = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.ani_parent2,
				Fx_Type.fx_chatunlock2, ref closeCallback);
				___.state.SetAnimation(0, "animation", true);



            CommonExpand.SetClick(ui.btn_close, CtrlCloseUI, false, true);
        }
    }
}

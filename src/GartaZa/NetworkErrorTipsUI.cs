/*
 * Shows the com_net_tips toast from ZM_Toast_23 on the Popup layer with no mask and no open or
 * close animation. Each opening starts a DOTween delayed call that switches the component's state
 * controller to page 1 after 10 seconds. Closing kills that tween and clears it, so a tip closed
 * sooner never changes page.
 */
namespace GartaZa
{
    using DG.Tweening;
    using FairyGUI;
    using FGUI.ZM_Toast_23;
    using UnityEngine;

    public class NetworkErrorTipsUI : BaseUI
    {
        private NetworkErrorTipsUICtrl ctrl;
        private NetworkErrorTipsModel model;
        private com_net_tips ui;
        /// <summary>
        /// Kept so that OnClose can stop the pending delayed call.
        /// </summary>
        private Tween _tween;
        public NetworkErrorTipsUI(NetworkErrorTipsUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "NetworkErrorTipsUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Toast_23";
            uiInfo.assetName = "com_net_tips";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
        }

        protected override void OnInit() { }

        protected override void OnClose()
        {
            _tween.Kill();
            _tween = null;
        }

        protected override void OnBind()
        {
            ui = baseUI as com_net_tips;
        }

        protected override void OnOpenBefore(object args)
        {
            InitView();
        }

        protected override void OnOpen(object args) { }

        protected override void OnHide() { }

        protected override void OnDisplay(object args) { }

        protected override void AddListener() { }

        protected override void RemoveListener() { }

        void InitView()
        {
            // InitView runs from OnOpenBefore, so each opening starts a fresh 10-second delay.
            _tween = DOVirtual.DelayedCall(10, ()=> {
                ui.state.selectedIndex = 1;
            });
        }

    }
}

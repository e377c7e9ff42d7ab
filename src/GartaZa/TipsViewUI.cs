/*
 * Tip popup on the loading layer whose only button runs an action supplied by the caller and then
 * closes the popup. OnOpenBefore casts the open argument to System.Action and wires the button.
 * OnOpen fades the view in over 0.3 seconds, and OnClose fades it out over the same time.
 */
using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    public class TipsViewUI : BaseUI
    {
        TipsViewUICtrl ctrl;
        TipsViewModel model;
        private FGUI.ZM_Common_01.com_tips ui;

        public TipsViewUI(TipsViewUICtrl ctrl) : base(ctrl) {
            uiName = "TipsViewUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo) {
            uiInfo.packageName = "ZM_Common_01";
            uiInfo.assetName = "com_tips";
            uiInfo.layerType = UILayerType.Loading;
        }

        protected override void OnInit() {
        }

        protected override void OnClose() {
            CommonHelper.FadeOut(ui, 0.3f, 0f);
        }

        protected override void OnBind() {
            ui = baseUI as FGUI.ZM_Common_01.com_tips;
        }

        protected override void OnOpenBefore(object args) {
            // With a null argument this view never wires the button; any argument that is not a
            // System.Action makes the cast throw.
            if (args!=null)
            {
                InitView((System.Action)args);
            }
        }

        protected override void OnOpen(object args) {
            CommonHelper.FadeIn(ui, 0.3f, 0f);
        }

        protected override void AddListener() {
        }

        protected override void RemoveListener() {
        }

        void InitView(System.Action callback)
        {
            ui.btn_relog.SetClick(() =>
            {
                // The callback runs before the close request, so it still sees the popup open.
                callback?.Invoke();
                CtrlCloseUI();
            });
        }
    }
}

/*
 * Shows the com_Netidle component from ZM_NetIdle_22 on the Loading layer behind a mask, fading it
 * in over 0.3 s on open and out over 0.3 s on close. Before each opening, InitView fills the game
 * icon loader with a texture made from the icon512 sprite in the Atlas.Game atlas. It registers no
 * listeners and keeps no state beyond the bound component and its controller.
 */
namespace GartaZa
{
    using FairyGUI;
    using FGUI.ZM_NetIdle_22;
    using UnityEngine;

    public class NetLoadingUI : BaseUI
    {
        private NetLoadingUICtrl ctrl;
        private NetLoadingModel model;
        private com_Netidle ui;
        public NetLoadingUI(NetLoadingUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "NetLoadingUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_NetIdle_22";
            uiInfo.assetName = "com_Netidle";
            uiInfo.layerType = UILayerType.Loading;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit() { }

        protected override void OnClose() {
            CommonHelper.FadeOut(ui, 0.3f);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_Netidle;
        }

        protected override void OnOpenBefore(object args)
        {
            InitView();
        }

        protected override void OnOpen(object args) {
            CommonHelper.FadeIn(ui, 0.3f);
        }

        protected override void OnHide() { }

        protected override void OnDisplay(object args) { }

        protected override void AddListener() { }

        protected override void RemoveListener() { }

        void InitView()
        {
            // A new NTexture wrapping the loaded sprite is built on every opening.
            ui.com_net_loading.loader_gameicon.texture = new NTexture(LoadKit.Instance.LoadSprite("Atlas.Game", "icon512", true));
        }

    }
}

using FGUI.ZM_Lobby_03;

namespace GartaZa
{
    /// <summary>
    /// Payment wait overlay: a masked spinner on the Loading layer, above the popups a purchase
    /// starts from. It has no button of its own; it stays until PayloadingUI_Close, which the
    /// purchase and server replies send.
    /// </summary>
    public class PayloadingUI : BaseUI
    {
        private com_payloading ui;

        public PayloadingUI(PayloadingUICtrl ctrl) : base(ctrl)
        {
            uiName = "PayloadingUI";
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Lobby_03";
            uiInfo.assetName = "com_payloading";
            uiInfo.layerType = UILayerType.Loading;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnClose()
        {
            ui.t0.Stop();
        }

        protected override void OnBind()
        {
            ui = baseUI as com_payloading;
        }

        /// <summary>
        /// t0 is the spinner; it loops until the overlay closes.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            ui.t0.Play(-1, 0f, null);
        }
    }
}

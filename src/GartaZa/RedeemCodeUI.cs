/*
 * Shows a popup with a code text from common config, an amount, a rate line and copy, contact and
 * close buttons. OnOpenBefore sends StopArrowTouch with false before building the view, and
 * OnClose sends it with true, so the two must stay paired. The contact button asks the controller
 * layer to open the configured shop URL and then closes the popup.
 */
using FairyGUI;
using UnityEngine;
using PrivoVel.Net;
using FGUI.tixian;


namespace GartaZa
{

    public class RedeemCodeUI : BaseUI
    {
        private RedeemCodeUICtrl ctrl;
        private RedeemCodeModel model;
        com_redeem_code ui;

        public RedeemCodeUI(RedeemCodeUICtrl ctrl) : base(ctrl)
        {
            this.uiName = nameof(RedeemCodeUI);
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName ="tixian";
            uiInfo.assetName = "com_redeem_code";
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
            GameDispatcher.Instance.Dispatch(GameMsg.StopArrowTouch, true);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_redeem_code;
        }

        protected override void OnOpenBefore(object args)
        {
            GameDispatcher.Instance.Dispatch(GameMsg.StopArrowTouch, false);
            InitView();
        }

        protected override void OnOpen(object args)
        {
        }

        private void InitView()
        {
            ui.lab_mn2.text = GameHelper.Get101Str(0);
            // The amount comes from DataMgr.PettyAmount, formatted by GetPriceInt.
            ui.lab_ticket.text = GameHelper.GetPriceInt(DataMgr.PettyAmount.Value);
            string containTxt = ConfigSystem.GetCommonConf().X_Redeemcode;
            // The copy button reads this label, so it copies exactly the text shown.
            ui.lab_code.text = containTxt;
            // The rate line is the pay icon followed by " 1".
            ui.text_rate.text = GameHelper.GetExchangeRateVo().Payicon + " 1";
            ui.btn_copy.SetClick(() =>
            {
                GameHelper.CopyText(ui.lab_code.text);
            });
            ui.btn_contact_us.SetClick(() => {
                // normal is false and the URL comes from X_ShopURL. The open message is sent
                // before the popup closes.
                SDKOpenConfig sDKOpenConfig = new SDKOpenConfig() { normal = false, url =ConfigSystem.GetCommonConf().X_ShopURL };
                 CtrlDispatcher.Instance.Dispatch(CtrlMsg.open_wb,sDKOpenConfig);
                 CtrlCloseUI();
                
            });
            ui.btn_close1.SetClick(CtrlCloseUI);
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }
    }
}

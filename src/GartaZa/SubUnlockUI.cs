/*
 * Popup that offers three VIP tiers as a way to unlock content. Before each opening, InitView
 * fills in the unlock counts and tier prices from configuration. It also disables the tier buttons
 * the player's VIP level already covers and wires each tier button to a purchase request through
 * MaxPayManager. The view grants nothing itself. It listens for the BuyVip message, which
 * AddListener registers and RemoveListener removes, and reacts by showing a tip and closing.
 */
using DG.Tweening;
using FairyGUI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GartaZa
{
    public class SubUnlockUI : BaseUI
    {
        SubUnlockUICtrl ctrl;
        SubUnlockModel model;
        private FGUI.LG_Unlock.com_SubUnlock ui;

        public SubUnlockUI(SubUnlockUICtrl ctrl) : base(ctrl) {
            uiName = "SubUnlockUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo) {
            uiInfo.packageName = "LG_Unlock";
            uiInfo.assetName = "com_SubUnlock";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit() {
        }

        protected override void OnClose() {
        }

        protected override void OnBind() {
            // The cast gives null if the bound component is of another type, and every later use
            // of ui would then fail.
            ui = baseUI as FGUI.LG_Unlock.com_SubUnlock;
        }

        /// <summary>
        /// Setup runs before every opening, so prices and disabled states reflect the VIP level at
        /// that moment.
        /// </summary>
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
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.BuyVip, refrsh);
        }

        protected override void RemoveListener() {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.BuyVip, refrsh);
        }

        /// <summary>
        /// Any BuyVip message counts as a completed unlock, whatever its payload: the tip is shown
        /// and the popup closes.
        /// </summary>
        void refrsh(object a=null)
        {
            GameHelper.ShowTips("unlock_vip");
            CtrlCloseUI();
        }

        void InitView()
        {
            ui.btn_close.SetClick(() =>
            {
                CtrlCloseUI();
            });
            // VipClub rows are used by position: entries 0, 1 and 2 feed the week, month and year
            // buttons, so the config needs at least three rows in that order.
            List<VipClub> vip_list= ConfigSystem.GetConfig<VipClub>();
            // Element 1 of the UnlockLive and UnlockSecret arrays fills the "num" placeholder of
            // each text.
            ui.text_unlockLive.SetVar("num", GameHelper.GetCommonModel().UnlockLive[1].ToString()).FlushVars();
            ui.text_unlockAlbum.SetVar("num", GameHelper.GetCommonModel().UnlockSecret[1].ToString()).FlushVars();


            ui.btn_vip0.text_price.text = GameHelper.getPrice((decimal)vip_list[0].DiscountPrice);
            ui.btn_vip1.text_price.text = GameHelper.getPrice((decimal)vip_list[1].DiscountPrice);
            ui.btn_vip2.text_price.text = GameHelper.getPrice((decimal)vip_list[2].DiscountPrice);

            // GetVipLevel minus one is compared with each tier's index. Level 1 disables only the
            // first button, level 2 the first two, level 3 all three, and level 0 leaves all
            // enabled.
            if (GameHelper.GetVipLevel() - 1 >= 0)
            {
                ui.btn_vip0.enabled = false;
            }

            ui.btn_vip0.SetClick(() =>
            {
                // The shop name is "vip_club" plus the tier index, giving "vip_club0" here.
                string shopName = "vip_club" + 0.ToString();
                // The amount is the discount price in hundredths, rounded: 4.99 becomes 499.
                // Currency is fixed to USD and the sku ties this button to the weekly product.
                ApplePayClass applePay = new ApplePayClass
                {
                    amount = (int)Math.Round(vip_list[0].DiscountPrice * 100f),
                    sku = IAPPayManager.PRODUCT_VIP_WEEK,
                    currency="USD",
                    shopName = shopName,
                };
                // The purchase result is not handled here; the popup closes only when the BuyVip
                // message arrives.
                MaxPayManager.Instance.Buy(applePay);
            });

            if (GameHelper.GetVipLevel() - 1 >= 1)
            {
                ui.btn_vip1.enabled = false;
            }
            ui.btn_vip1.SetClick(() =>
            {
                string shopName = "vip_club" + 1.ToString();
                // Same request shape as the first tier, using config row 1 and the monthly
                // product.
                ApplePayClass applePay = new ApplePayClass
                {
                    amount = (int)Math.Round(vip_list[1].DiscountPrice * 100f),
                    sku = IAPPayManager.PRODUCT_VIP_MONTH,
                    currency = "USD",
                    shopName = shopName,
                };
                MaxPayManager.Instance.Buy(applePay);
            });

            if (GameHelper.GetVipLevel() - 1 >= 2)
            {
                ui.btn_vip2.enabled = false;
            }
            ui.btn_vip2.SetClick(() =>
            {
                string shopName = "vip_club" + 2.ToString();
                // Same request shape again, using config row 2 and the yearly product.
                ApplePayClass applePay = new ApplePayClass
                {
                    amount = (int)Math.Round(vip_list[2].DiscountPrice * 100f),
                    sku = IAPPayManager.PRODUCT_VIP_YEAR,
                    currency = "USD",
                    shopName = shopName,
                };
                MaxPayManager.Instance.Buy(applePay);
            });
        }
    }
}

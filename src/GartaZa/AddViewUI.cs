/*
 * Sells the product IAPPayManager.PRODUCT_SPACE_BONUS in a popup that picks one of two modes when
 * it opens. When GameHelper.IsAdModelOfPay() holds, the pay_type controller shows page 0 and
 * AdExchangeManager counts watched ads toward the product. Otherwise page 1 shows a priced button
 * that sends a purchase to MaxPayManager. A game-wide IAP_PAY_SUCCESS message for this same
 * product closes the popup through pay_success. On close it sets GameHelper.showGameUI, calls
 * AdExchangeManager.Instance.Destroy in ad mode, and calls GameHelper.CallShowTurn only when the
 * open argument was true.
 */
using FairyGUI;
using System;
using PrivoVel.Common.Extensions;
using FGUI.ZM_AddCell_12;
using PrivoVel.Common;
using PrivoVel.NetKit;
using FGUI.LG_Common;
using DG.Tweening;

namespace GartaZa
{
    public class AddViewUI : BaseUI
    {
        AddViewUICtrl ctrl;
        AddViewModel model;

        com_addView ui;

        public int ad_cool_down = 120;
        public FGUI.ZM_Common_01.btn_watchAd btn_WatchAd;

        /// <summary>
        /// Set from the open argument; when true, OnClose calls GameHelper.CallShowTurn. It stays
        /// false when the popup is opened without an argument.
        /// </summary>
        bool need_call;

        System.Action closeCallback;

        public AddViewUI(AddViewUICtrl ctrl):base(ctrl)
        {
            uiName = "AddViewUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_AddCell_12";
            uiInfo.assetName = "com_addView";
            uiInfo.layerType = UILayerType.Popup;
            //设置打开动画与隐藏动画
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            GameHelper.showGameUI = true;
            // Uses the same test as OnOpenBefore, so the AdExchangeManager started there in ad
            // mode is destroyed here.
            if(GameHelper.IsAdModelOfPay())
            {
                AdExchangeManager.Instance.Destroy();
            }
            if (need_call)
                GameHelper.CallShowTurn();
        }

        protected override void OnBind()
        {
            ui = baseUI as com_addView;
        }

        protected override void OnOpenBefore(object args)
        {
            TrackKit.SendEvent(GameHelper.GetEventName(), ADEventTrack.Property.buy_one_show, 1);
            // A non-null argument must be a boxed bool or the cast throws.
            if (args != null)
                need_call = (bool)args;

            if (GameHelper.IsAdModelOfPay())
            {
                // SetTextString is handed over as the callback and is also called directly below,
                // so the counters are filled before any callback fires.
                AdExchangeManager.Instance.SetWatchAd(IAPPayManager.PRODUCT_SPACE_BONUS, ui.btn_watch as FGUI.ZM_Common_01.btn_watchAd, SetTextString);
                ui.pay_type.selectedIndex = 0;
                AdExchangeManager.Instance.Start();
                SetTextString();
            }
            else
            {
                ui.pay_type.selectedIndex = 1;
                // The price is read once here and captured by the click handler, so a change to
                // addspace2 while the popup is open is not picked up.
                decimal price = (decimal)GameHelper.GetCommonModel().addspace2;
                ui.btn_max_pay.title = GameHelper.getPrice(price);
                ui.btn_max_pay.SetClick(()=>
                {
                    ApplePayClass data = new ApplePayClass();
                    // Converts to cents with Math.Round on a decimal, which rounds midpoints to
                    // even: 1.99 gives 199, and 0.125 gives 12.
                    data.amount = (int)Math.Round(price * 100);
                    data.sku = IAPPayManager.PRODUCT_SPACE_BONUS;
                    data.currency = "USD";
                    MaxPayManager.Instance.Buy(data);
                });
            }
            InitView();
        }

        protected override void OnOpen(object args)
        {
        }

        protected override void OnHide()
        {
        }

        protected override void OnDisplay(object args)
        {
        }

        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.IAP_PAY_SUCCESS, pay_success);

        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
        }

        void pay_success(object str)
        {
            // Only the purchase of this popup's product closes it; other product ids are ignored.
            if ((string)str == IAPPayManager.PRODUCT_SPACE_BONUS)
                CtrlCloseUI();
        }

        void InitView()
        {
            ui.btn_close.SetClick(() =>
            {
                CtrlCloseUI();
            });
        }

        public void SetTextString()
        {
            // needAds goes into both the button text and the tips, while myAds goes only into the
            // tips.
            var needAds = AdExchangeManager.Instance.GetCeilingNeedAds(IAPPayManager.PRODUCT_SPACE_BONUS);
            var myAds = AdExchangeManager.Instance.GetLookRewardADNum();
            ui.text_watch_ad.SetVar("needNum", needAds.ToString()).FlushVars();
            ui.tips.SetVar("needAds", needAds.ToString()).FlushVars();
            ui.tips.SetVar("myAds", myAds.ToString()).FlushVars();

        }

    }

}

using System;
using FGUI.ZM_Pack_16;
using PrivoVel.NetKit;

namespace GartaZa
{
    /// <summary>
    /// Offer that unlocks the paid track of the battle pass (IAPPayManager.PRODUCT_PASS_BONUS):
    /// paid with ad credits (Common.Passportgift ads) in the ad pay model, otherwise with money
    /// (Common.Passportgift2 USD) through MaxPayManager. The purchase itself is delivered by
    /// RainPlayUICtrl; this popup closes once it arrives.
    /// </summary>
    public class PassunlockUI : BaseUI
    {
        private com_passunlock ui;

        public PassunlockUI(PassunlockUICtrl ctrl) : base(ctrl)
        {
            uiName = "PassunlockUI";
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Pack_16";
            uiInfo.assetName = "com_passunlock";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        /// <summary>
        /// The ad exchange is torn down only in the ad pay model, the only mode that started it.
        /// </summary>
        protected override void OnClose()
        {
            if (GameHelper.IsAdModelOfPay())
            {
                AdExchangeManager.Instance.Destroy();
            }
        }

        protected override void OnBind()
        {
            ui = baseUI as com_passunlock;
        }

        protected override void OnOpenBefore(object args)
        {
            TrackKit.SendEvent(GameHelper.GetEventName(), ADEventTrack.Property.master_pass_show, 1);
            ui.gift_switch.selectedIndex = GameHelper.IsGiftSwitch() ? 1 : 0;
            ui.btn_close.SetClick(CtrlCloseUI);
            ui.text_allgold.text = GameHelper.Get101Str(GetPaidCoins());

            // pay_type page 0 shows the watch-ad purchase, page 1 the money purchase.
            if (GameHelper.IsAdModelOfPay())
            {
                ui.pay_type.selectedIndex = 0;
                // SetTextString is handed over so the ad counts are redrawn when they change.
                AdExchangeManager.Instance.SetWatchAd(IAPPayManager.PRODUCT_PASS_BONUS, ui.btn_buypass as FGUI.ZM_Common_01.btn_watchAd, SetTextString);
                AdExchangeManager.Instance.Start();
                SetTextString();
            }
            else
            {
                ui.pay_type.selectedIndex = 1;
                decimal price = (decimal)GameHelper.GetCommonModel().Passportgift2;
                ui.btn_max_pay.title = GameHelper.getPrice(price);
                ui.btn_max_pay.SetClick(() =>
                {
                    ApplePayClass data = new ApplePayClass();
                    // The price is sent in cents, rounded to the nearest one: 9.99 becomes 999.
                    data.amount = (int)Math.Round(price * 100);
                    data.sku = IAPPayManager.PRODUCT_PASS_BONUS;
                    data.currency = "USD";
                    MaxPayManager.Instance.Buy(data);
                });
            }
        }

        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.IAP_PAY_SUCCESS, PaySuccess);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.IAP_PAY_SUCCESS, PaySuccess);
        }

        /// <summary>
        /// Any product can fire IAP_PAY_SUCCESS, so the popup closes only for the pass.
        /// </summary>
        private void PaySuccess(object str)
        {
            if ((string)str == IAPPayManager.PRODUCT_PASS_BONUS)
            {
                CtrlCloseUI();
            }
        }

        /// <summary>
        /// All the coins of the paid track (reward type 0), which the pass unlocks.
        /// </summary>
        private static int GetPaidCoins()
        {
            int gold = 0;
            foreach (Passportrewards reward in ConfigSystem.GetConfig<Passportrewards>())
            {
                if (reward.Paid_rewards_type == 0)
                {
                    gold += reward.Paid_rewards_num;
                }
            }

            return gold;
        }

        /// <summary>
        /// Ads needed for the pass and ads watched so far, in the tips and the ad count label.
        /// </summary>
        public void SetTextString()
        {
            int needAds = AdExchangeManager.Instance.GetCeilingNeedAds(IAPPayManager.PRODUCT_PASS_BONUS);
            int myAds = AdExchangeManager.Instance.GetLookRewardADNum();
            ui.tips.SetVar("needAds", needAds.ToString()).FlushVars();
            ui.tips.SetVar("myAds", myAds.ToString()).FlushVars();
            ui.ads.SetVar("num", myAds.ToString()).FlushVars();
        }
    }
}

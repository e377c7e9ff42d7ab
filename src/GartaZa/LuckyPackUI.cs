/*
 * Popup that sells two packs from the Paidgift config: a first gift (row 0) and a remove-ads pack
 * (row 1). GameHelper.IsAdModelOfPay chooses how they are bought: by watching ads through
 * AdExchangeManager, or by MaxPayManager purchases. OnOpenBefore loads the config rows and must
 * run before InitView or pay_success, which both index them. An IAP_PAY_SUCCESS message grants the
 * pack's coins with a fly animation, sets and saves an owned flag, and re-runs InitView to redraw.
 * While the remove-ads flag is set, RemoveAdCountDown is hooked to HallManager's UpdateSecondEvent
 * to show the time left, and OnClose unhooks it.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using PrivoVel.NetKit;
using System;

namespace GartaZa
{
    public class LuckyPackUI : BaseUI
    {
        private LuckyPackUICtrl ctrl;
        private LuckyPackModel model;
        FGUI.LG_LuckyGift.com_lucky ui;

        /// <summary>
        /// Defaults only; InitView overwrites all four from config row 0 before they are displayed.
        /// </summary>
        int gold_num = 300;
        int back_num = 1;
        int out_num = 1;
        int refresh_num = 1;

        /// <summary>
        /// Paidgift config rows loaded in OnOpenBefore. Code expects at least two, row 0 for
        /// PRODUCT_FIRST_GIFT and row 1 for PRODUCT_REMOVE_ADS, and indexes them directly.
        /// </summary>
        List<Paidgift> list;

        public LuckyPackUI(LuckyPackUICtrl ctrl) : base(ctrl)
        {
            uiName = "LuckyPackUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_LuckyGift";
            uiInfo.assetName = "com_lucky";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {

        }

        /// <summary>
        /// The ad exchange state is destroyed and the countdown handler is detached so HallManager
        /// stops calling into this closed view; then pack_close is broadcast and the turn is shown.
        /// </summary>
        protected override void OnClose()
        {
            AdExchangeManager.Instance.Destroy();
            GameHelper.showGameUI = true;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= RemoveAdCountDown;

            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.pack_close, null);
            int pay_count = SaveData.GetSaveObject().three_gift_got_index;

            GameHelper.CallShowTurn();
        }

        protected override void OnBind()
        {
            ui = baseUI as FGUI.LG_LuckyGift.com_lucky;
        }

        protected override void OnOpenBefore(object args)
        {
            ui.gold.GetChild("text_gold").text = GameHelper.Get101Str(GameHelper.GetGoldNumber());

            bool needScroll = false;

            // args is optional, but when given it must be a bool or the cast throws. true opens on
            // tab 1 and sends gift_show; false or null opens on tab 0 and sends first_pack_show.
            if (args != null)
            {
                needScroll = (bool)args;
            }

            ui.type.selectedIndex = needScroll ? 1 : 0;
            ui.gift_switch.selectedIndex = GameHelper.IsGiftSwitch() ? 1 : 0;

            Debug.Log(string.Format("needScroll============={0}= {1}",needScroll,ui.type.selectedIndex));
            TrackKit.SendEvent(GameHelper.GetEventName(), needScroll?ADEventTrack.Property.gift_show:ADEventTrack.Property.first_pack_show, 1);

            // Must load before InitView and before any pay_success, since both index list[0] and
            // list[1].
            list = ConfigSystem.GetConfig<Paidgift>();

            if (GameHelper.IsAdModelOfPay())
            {
                // In ad mode each buy button is bound to its product, with SetTextString1 passed
                // as the callback that refreshes the ad counts.
                AdExchangeManager.Instance.SetWatchAd(IAPPayManager.PRODUCT_FIRST_GIFT, ui.btn_buypack as FGUI.ZM_Common_01.btn_watchAd,SetTextString1);
                AdExchangeManager.Instance.SetWatchAd(IAPPayManager.PRODUCT_REMOVE_ADS, ui.btn_buyremovead as FGUI.ZM_Common_01.btn_watchAd, SetTextString1);
            }

            // The tab buttons only flip the type controller, so switching tabs reloads no data.
            ui.btn_go_ad.SetClick(() => { ui.type.selectedIndex = 1; }, false);
            ui.btn_go_lucky.SetClick(() => { ui.type.selectedIndex = 0; }, false);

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

        /// <summary>
        /// Handles IAP_PAY_SUCCESS for either product; the payload must be a string product id, and
        /// any other id falls through untouched. Each branch builds one reward of that row's
        /// coins_quantity flying from the pack's coin text to the gold icon. It dispatches the
        /// reward through GetReward, sets and saves the product's owned flag, then redraws with
        /// InitView.
        /// </summary>
        private void pay_success(object str)
        {
            string type = (string)str;

            Debug.Log("pay_success type================" + type);
            
            if (type == IAPPayManager.PRODUCT_REMOVE_ADS)
            {
                int gold = list[1].coins_quantity;
                //飞金币
                Vector2 v2 = GameHelper.GetUICenterPosition(ui.text_goldnum2);
                Vector2 v3 = GameHelper.GetUICenterPosition(ui.gold.GetChild("icon"));

                RewardData reward = new RewardData();
                RewardSingleData singleData1 = new RewardSingleData(101, gold, RewardOrigin.AdTask) { startPosition = v2, endPosition = v3 };
                reward.AddReward(singleData1);
                reward.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;

                reward.AddCompleted(
                (bool isScu) =>
                {

                    DOVirtual.DelayedCall(0.5f, () =>
                    {
                        // After a 0.5 s pause the header counts up over 1 s, starting at the coin
                        // value minus this reward. For example, with Coin.Value 1300 and gold 300
                        // the tween starts at 1000 and ends at GameHelper.GetGoldNumber().
                        DOVirtual.Float(DataMgr.Coin.Value - gold, GameHelper.GetGoldNumber(), 1f, value =>
                        {
                            ui.gold.GetChild("text_gold").text = GameHelper.Get101Str((decimal)value);
                        });
                    });
                });

                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, reward);

                // Buying remove-ads also closes the AdcomingUI popup.
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.AdcomingUI_Close, null);

                SaveData.GetSaveObject().is_get_removead = true;
                SaveData.SaveDataFunc();

                // The redraw picks up the new flag: the remove-ads countdown handler is attached,
                // and in pay mode the remove button is disabled.
                InitView();
            }
            else if(type == IAPPayManager.PRODUCT_FIRST_GIFT)
            {
                Vector2 v2 = GameHelper.GetUICenterPosition(ui.text_goldnum);
                Vector2 v3 = GameHelper.GetUICenterPosition(ui.gold.GetChild("icon"));
                int gold = list[0].coins_quantity;

                RewardData reward = new RewardData();
                RewardSingleData singleData1 = new RewardSingleData(101, gold, RewardOrigin.AdTask) { startPosition = v2, endPosition = v3 };
                reward.AddReward(singleData1);
                reward.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;

                reward.AddCompleted(
                (bool isScu) =>
                {

                    DOVirtual.DelayedCall(0.5f, () =>
                    {
                        DOVirtual.Float(DataMgr.Coin.Value - gold, GameHelper.GetGoldNumber(), 1f, value =>
                        {
                            ui.gold.GetChild("text_gold").text = GameHelper.Get101Str((decimal)value);
                        });
                    });
                });

                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, reward);
                SaveData.GetSaveObject().is_get_packreward = true;
                SaveData.SaveDataFunc();

                InitView();
            }

        }

        void InitView()
        {
            // Props indices are fixed: [0] out, [1] back, [2] refresh. props_quantity therefore
            // needs at least three entries.
            gold_num = list[0].coins_quantity;
            back_num = list[0].props_quantity[1];
            out_num = list[0].props_quantity[0];
            refresh_num = list[0].props_quantity[2];

            ui.text_time.SetVar("time", ConfigSystem.GetCommonConf().RemoveADsPackDuration.ToString()).FlushVars();
            ui.btn_close.SetClick(CtrlCloseUI);
            ui.btn_luck_close.SetClick(CtrlCloseUI);

            ui.text_goldnum.text = "x" + GameHelper.Get101Str(gold_num);
            ui.text_backnum1.text = "x" + back_num.ToString();
            ui.text_outnum.text = "x" + out_num.ToString();
            ui.text_refreshnum.text = "x" + refresh_num.ToString();

            (ui.btn_buypack.GetChild("title") as FairyGUI.GTextField).SetVar("price", list[0].Paid_price.ToString()).FlushVars();

            ui.text_goldnum2.text = "x" + GameHelper.Get101Str(list[1].coins_quantity);
            (ui.btn_buyremovead.GetChild("title") as FairyGUI.GTextField).SetVar("price", list[1].Paid_price.ToString()).FlushVars();

            if (!GameHelper.IsAdModelOfPay())
            {
                ui.pay_type.selectedIndex = 1;

                // Paid_price2 is the amount sent to MaxPayManager, while Paid_price fills the
                // price variable of the ad-mode button titles above.
                decimal price_pack = (decimal)list[0].Paid_price2;
                decimal price_remove = (decimal)list[1].Paid_price2;
                ui.btn_max_pack.title = GameHelper.Get102Str(price_pack);
                // An owned pack leaves the button disabled with a no-op click.
                if (SaveData.GetSaveObject().is_get_packreward)
                {
                    ui.btn_max_pack.enabled = false;
                    ui.btn_max_pack.SetClick(() => { });
                }
                else
                {
                    ui.btn_max_pack.SetClick(() => {

                        // amount is the price in hundredths, rounded, so a price of 4.99 gives
                        // 499; currency is always USD here.
                        ApplePayClass apple1 = new ApplePayClass
                        {
                            // 需要支付的价格
                            amount = (int)Math.Round(price_pack * 100),
                            // 苹果后台配置
                            sku = IAPPayManager.PRODUCT_FIRST_GIFT,
                            // 货币简写默认是USD
                            currency = "USD"
                        };

                        MaxPayManager.Instance.Buy(apple1);
                    });
                }

                ui.btn_max_remove.title = GameHelper.Get102Str(price_remove);
                if (SaveData.GetSaveObject().is_get_removead)
                {
                    // Removed first so repeated InitView calls while owned keep a single
                    // subscription for OnClose to remove.
                    SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= RemoveAdCountDown;
                    SingletonUnity<HallManager>.Instance.UpdateSecondEvent += RemoveAdCountDown;

                    ui.btn_max_remove.enabled = false;
                    ui.btn_max_remove.SetClick(() => { });

                    // Seconds left is the stored remove_ad_time minus the current time. Above
                    // 86400 (3600*24) it uses the Day format with "D", otherwise the Hour format;
                    // for example, 90000 takes the day format and 3600 the hour one.
                    int time = SaveData.GetSaveObject().remove_ad_time-Convert.ToInt32(GameHelper.GetNowTime(false));
                    if (time>(3600*24))
                    {
                        ui.btn_max_remove.title = CommonHelper.TimeFormat(time, CountDownType.Day, "D");
                    }
                    else
                    {
                        ui.btn_max_remove.title = CommonHelper.TimeFormat(time, CountDownType.Hour);
                    }
                }
                else
                {
                    ui.btn_max_remove.enabled = true;
                    ui.btn_max_remove.SetClick(() =>
                    {
                        ApplePayClass apple2 = new ApplePayClass
                        {
                            amount = (int)Math.Round(price_remove * 100),
                            sku = IAPPayManager.PRODUCT_REMOVE_ADS,
                            currency = "USD"
                        };

                        MaxPayManager.Instance.Buy(apple2);
                    });
                }

            }
            else
            {
                ui.pay_type.selectedIndex = 0;
                // Ad mode starts the exchange manager and fills the ad counts right away rather
                // than waiting for its callback.
                AdExchangeManager.Instance.Start();
                SetTextString1();

                if (SaveData.GetSaveObject().is_get_removead)
                {
                    SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= RemoveAdCountDown;
                    SingletonUnity<HallManager>.Instance.UpdateSecondEvent += RemoveAdCountDown;
                }
                else
                {
                    // Not owned: show the buy button and hide btn_buyremovead1, which
                    // RemoveAdCountDown uses for the countdown display.
                    ui.btn_buyremovead1.visible = false;
                    ui.btn_buyremovead.visible = true;
                }
            }
        }

        /// <summary>
        /// Runs on every HallManager UpdateSecondEvent tick while attached. With time left, it
        /// swaps btn_buyremovead for btn_buyremovead1, sets can_buy to 1 and writes the countdown
        /// to it and btn_max_remove. At zero or below, it clears is_get_removead and remove_ad_time
        /// and calls InitView, which then takes the not-owned branch and re-enables buying.
        /// </summary>
        void RemoveAdCountDown()
        {
            int time = SaveData.GetSaveObject().remove_ad_time - Convert.ToInt32(GameHelper.GetNowTime(false));

            Debug.Log(string.Format("cd=========={0}", time));
            
            if (time > 0)
            {
                ui.btn_buyremovead1.visible = true;
                ui.btn_buyremovead.visible = false;

                (ui.btn_buyremovead1 as FGUI.ZM_Common_01.btn_watchAd).can_buy.selectedIndex = 1;
                if (time > (3600 * 24))
                {
                    ui.btn_max_remove.title = CommonHelper.TimeFormat(time, CountDownType.Day, "D");
                    (ui.btn_buyremovead1 as FGUI.ZM_Common_01.btn_watchAd).btn_text.text = CommonHelper.TimeFormat(time, CountDownType.Day, "D");
                }
                else
                {
                    ui.btn_max_remove.title = CommonHelper.TimeFormat(time, CountDownType.Hour);
                    (ui.btn_buyremovead1 as FGUI.ZM_Common_01.btn_watchAd).btn_text.text = CommonHelper.TimeFormat(time, CountDownType.Hour);
                }
            }
            else
            {
                SaveData.GetSaveObject().is_get_removead = false;
                SaveData.GetSaveObject().remove_ad_time = 0;
                ui.btn_buyremovead1.visible = false;
                ui.btn_buyremovead.visible = true;

                InitView();
            }
        }

        /// <summary>
        /// Writes ad counts into three text templates: ads gets GetLookRewardADNum, tips1 the
        /// ceiling for the first gift, and tips2 the ceiling for remove-ads.
        /// </summary>
        public void SetTextString1()
        {
            int num_1 = AdExchangeManager.Instance.GetCeilingNeedAds(IAPPayManager.PRODUCT_REMOVE_ADS);
            int num_2 = AdExchangeManager.Instance.GetCeilingNeedAds(IAPPayManager.PRODUCT_FIRST_GIFT);
            int num_3 = AdExchangeManager.Instance.GetLookRewardADNum();

            ui.ads.SetVar("num", num_3.ToString()).FlushVars();
            ui.tips1.SetVar("num", num_2.ToString()).FlushVars();
            ui.tips2.SetVar("num", num_1.ToString()).FlushVars();
        }

    }
}

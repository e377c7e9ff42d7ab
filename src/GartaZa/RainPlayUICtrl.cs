/*
 * Opens and closes RainPlayUI on its dispatcher messages, and handles successful in-app purchases
 * announced by IAP_PAY_SUCCESS. pay_success takes the product id and tests it in order against the
 * coin pack map, the battle pass, the extra slot, remove ads, the first gift, the VIP map and the
 * "secret_albnums" prefix; only the first match runs. That branch writes the grant into save data
 * and sets a price string from config. Afterwards the pay loading popup is closed and, under the
 * ad-model check, the price is reported to BI, a tracking event and ApplePayCreate. GetPayReward
 * turns a coin amount into a GetReward message.
 */
using System;
using System.Collections.Generic;
using PrivoVel.Common;
using PrivoVel.Common.Extensions;
using PrivoVel.Net;
using PrivoVel.NetKit;
using UnityEngine;

namespace GartaZa
{
    public class RainPlayUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.RainPlayUI_Open;
        private uint closeUIMsg = UICtrlMsg.RainPlayUI_Close;
        private RainPlayUI ui;
        private RainPlayModel model;

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// A new RainPlayUI is built only while none is held, so repeated open messages are
        /// ignored.
        /// </summary>
        public override void OpenUI(object args = null)
        {
            if (ui == null)
            {
                ui = new RainPlayUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
                ui.Close();
            // The reference is cleared even when the popup was already closed, so the next open
            // builds a new one.
            ui = null;
        }

        public override uint GetOpenUIMsg(string uiName)
        {
            return openUIMsg;
        }

        public override uint GetCloseUIMsg(string uiName)
        {
            return closeUIMsg;
        }

        protected override void AddListener()
        {
            uiCtrlDispatcher.AddListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.AddListener(closeUIMsg, CloseUI);
            // Purchases are handled only while this registration is in place, and RemoveListener
            // must drop the same delegate.
            GameDispatcher.Instance.AddListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
          
        }

        protected override void RemoveListener()
        {
            uiCtrlDispatcher.RemoveListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.RemoveListener(closeUIMsg, CloseUI);
            GameDispatcher.Instance.RemoveListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
        }

        protected override void AddServerListener()
        {
        }

        protected override void RemoveServerListener()
        {
        }
        /// <summary>
        /// Zero means nothing to grant, so no message is sent. Any other amount becomes one reward
        /// of item 101 with origin AdTask, sent as GetReward.
        /// </summary>
        void GetPayReward(decimal goldNum)
        {
            if(goldNum == 0)
            {
                return;
            }
            // Despite its name, this fixed point is the start of the fly animation.
            Vector2 endPositon = new Vector2(540f, 960f);
            RewardData rewardData = new RewardData();   //创建一个个人奖励
            RewardSingleData rewardSingle = new RewardSingleData(101, goldNum, RewardOrigin.AdTask)
            {
                startPosition = endPositon
            };
            rewardData.AddReward(rewardSingle);       //将奖励类型添加进个人奖励中
            // Both flags are ORed together, so the reward both changes the shown value and plays
            // the fly effect.
            rewardData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;
            GameDispatcher.Instance.Dispatch(GameMsg.GetReward, rewardData);  //触发目标点的变动
        }
        /// <summary>
        /// The payload must be a string product id; any other type throws InvalidCastException on
        /// the cast. price stays empty when no branch sets it, and then no tracking is sent.
        /// </summary>
        void pay_success(object str)
        {
            bool isVip=false;
            string type = (string)str;
            string price = "";
            string keyPrice;
            // The map value is a config index as text. For example, "2" selects Paidcoins[2].
            // int.Parse throws if the value is not numeric.
            if (PurchasingManager.ShopProductMap.TryGetValue(type, out keyPrice))
            {
                int sheepnum = int.Parse(keyPrice);
                price = ConfigSystem.GetConfig<Paidcoins>()[(int)sheepnum].Payment_amount2.ToString();
                // When BuygoldUI is open, nothing is granted or saved here. price is still set, so
                // the purchase is still tracked below.
                if (!UIManager.Instance.IsExistUI(nameof(BuygoldUI)))
                {
                    int value = ConfigSystem.GetConfig<Paidcoins>()[(int)sheepnum].Actual_coins;
                     GetPayReward(value);
                    // The purchase time is recorded under the same config index as the pack.
                    SaveData.GetSaveObject()._goldtime[sheepnum] = (int)GameHelper.GetNowTime();
                    SaveData.SaveDataFunc();
                    GameDispatcher.Instance.Dispatch(GameMsg.Gold_refresh, null);
                }
            }
            else if (type == IAPPayManager.PRODUCT_PASS_BONUS)
            {
                // The pass flag is saved even when PassViewUI is closed and no items are handed
                // out below.
                SaveData.GetSaveObject().is_get_battlepass = true;
                int gold = 0;
                int prop1 = 0;
                int prop2 = 0;
                int prop3 = 0;

                List<Passportrewards> passportrewardsList = ConfigSystem.GetConfig<Passportrewards>();
                for (int i = 0; i < passportrewardsList.Count; i++)
                {
                    // Level i counts when the battle level is above i, or when game exp reaches
                    // the last entry's Eliminating_quantity, which counts every level. For
                    // example, with battle level 3 and exp below that last threshold, levels 0, 1
                    // and 2 are summed and the loop stops at i = 3.
                    if (GameHelper.GetBattleLv() > i || (GameHelper.GetBattleLv() <= i && GameHelper.GetGameExp() >= passportrewardsList[passportrewardsList.Count - 1].Eliminating_quantity))
                    {
                        // Reward types 0 to 3 map to gold and props 1 to 3. Other types add
                        // nothing, but the level is still recorded as paid.
                        if (passportrewardsList[i].Paid_rewards_type == 0)
                        {
                            gold += passportrewardsList[i].Paid_rewards_num;
                        }
                        else if (passportrewardsList[i].Paid_rewards_type == 1)
                        {
                            prop1 += passportrewardsList[i].Paid_rewards_num;
                        }
                        else if (passportrewardsList[i].Paid_rewards_type == 2)
                        {
                            prop2 += passportrewardsList[i].Paid_rewards_num;
                        }
                        else if (passportrewardsList[i].Paid_rewards_type == 3)
                        {
                            prop3 += passportrewardsList[i].Paid_rewards_num;
                        }

                        // Paid levels are stored 1-based, so level index 0 is saved as 1.
                        SaveData.GetSaveObject().battle_pass_paylist.Add(i + 1);

                    }
                    else
                    {
                        break;
                    }
                }
                SaveData.SaveDataFunc();
                float num = ConfigSystem.GetCommonConf().Passportgift2;
                price = num.ToString();
                // The summed items and gold are granted only when PassViewUI is open. prop1 goes
                // to item 0, prop2 to item 1 and prop3 to item 2.
                if (UIManager.Instance.IsExistUI(nameof(PassViewUI)))
                {
                    GameHelper.AddItemNumber(0, prop1);
                    GameHelper.AddItemNumber(1, prop2);
                    GameHelper.AddItemNumber(2, prop3);
                    GameDispatcher.Instance.Dispatch(GameMsg.Sheep_item_refresh, null);
                    GetPayReward(gold);
                    GameDispatcher.Instance.Dispatch(GameMsg.Gold_refresh, null);
                }
            }
            else if (type == IAPPayManager.PRODUCT_SPACE_BONUS)
            {
                SaveData.GetSaveObject().have_slot = true;
                SaveData.SaveDataFunc();
                GameDispatcher.Instance.Dispatch(GameMsg.Slot_refresh, null);
                GameHelper.ShowTips("purchase_succ");
                price =GameHelper.GetCommonModel().addspace2.ToString();
            }
            else if (type == IAPPayManager.PRODUCT_REMOVE_ADS)
            {
                // The duration is in hours and the time in seconds. A duration of 24 gives now +
                // 86400.
                SaveData.GetSaveObject().remove_ad_time = (int)GameHelper.GetNowTime() + GameHelper.GetCommonModel().RemoveADsPackDuration * 3600;
                SaveData.GetSaveObject().is_get_removead = true;
                SaveData.SaveDataFunc();
                ui?.setBtnAds();
                GameDispatcher.Instance.Dispatch(GameMsg.UpdateNoads, null);
                GameHelper.ShowTips("purchase_succ");
                // Remove ads takes its price from Paidgift[1], and the first gift takes its price
                // from Paidgift[0].
                price = ConfigSystem.GetConfig<Paidgift>()[1].Paid_price2.ToString();

            }

            else if (type == IAPPayManager.PRODUCT_FIRST_GIFT)
            {
                List<Paidgift> paidgiftList = ConfigSystem.GetConfig<Paidgift>();
                int gold = paidgiftList[0].coins_quantity;
                int prop1 = paidgiftList[0].props_quantity[1];
                int prop2 = paidgiftList[0].props_quantity[0];
                int prop3 = paidgiftList[0].props_quantity[2];
                // After the two swaps, item 0 gets props_quantity[0], item 1 gets [1] and item 2
                // gets [2].
                GameHelper.AddItemNumber(0, prop2);
                GameHelper.AddItemNumber(1, prop1);
                GameHelper.AddItemNumber(2, prop3);
                SaveData.GetSaveObject().is_get_packreward = true;
                SaveData.SaveDataFunc();
                GameDispatcher.Instance.Dispatch(GameMsg.Gold_refresh, null);
                GameDispatcher.Instance.Dispatch(GameMsg.Sheep_item_refresh, null);
                ui?.setBtnAds();
                GameDispatcher.Instance.Dispatch(GameMsg.UpdateNoads, null);
                GameHelper.ShowTips("purchase_succ");
                price = ConfigSystem.GetConfig<Paidgift>()[0].Paid_price2.ToString();
            }
            else if (PurchasingManager.VipProductMap.TryGetValue(type, out var vipLevel))
            {
                isVip = true;
                int level = int.Parse(vipLevel);
                // Only non-iOS pay extends the expiry and sets the level here. iOS pay sets only
                // the price and dispatches BuyVip.
                if(!MaxPayManager.isIOSPay)
                {
                     int day = 0;
                     // Level 0 gives 7 days, 1 gives 30 and 2 gives 365. Any other level gives 0
                     // days, which leaves the expiry alone but still sets VipLevel.
                     switch(level)
                          {
                               case 0:
                                    day = 7;
                                    break;
                               case 1:
                                    day = 30;
                                    break;
                               case 2:
                                    day = 365;
                                    break;
                          }
                          if (day > 0) 
                          {
                               long currentLocalTime = ServerClock.GetCurrentServerTime();
                                    // An unexpired VIP is extended from its current end, otherwise
                                    // the days count from now. For example, 2 days left plus level
                                    // 1 gives 32 days from now.
                                    if (DataMgr.VipExpirationTime.Value > currentLocalTime)
                                    {
                                    DataMgr.VipExpirationTime.Value= DataMgr.VipExpirationTime.Value+day*24*60*60;
                                    }
                                    else
                                    {
                                    DataMgr.VipExpirationTime.Value= ServerClock.GetCurrentServerTime()+day*24*60*60;
                                    }
                          }
                          // VipLevel is stored 1-based, so config level 0 is saved as 1.
                          DataMgr.VipLevel.Value=(int)(level+1);
                }
                price = ConfigSystem.GetConfig<VipClub>()[level].DiscountPrice.ToString();
                GameDispatcher.Instance.Dispatch(GameMsg.BuyVip, null);
            }
            else if (type.StartsWith("secret_albnums"))
            {
                isVip = true;
                int secretAlbumsId = 0;
                secretAlbumsId = int.Parse(type["secret_albnums".Length..]);
                // price is set only for PayType 0 when no VIP unlock is pending. Otherwise it
                // stays empty and no tracking is sent.
                if (ConfigSystem.GetSecretAlbumsConfig()[secretAlbumsId].PayType == 0)
                {
                    if (!GameHelper.isVipUnlock)
                    {
                        price = ConfigSystem.GetSecretAlbumsConfig()[secretAlbumsId].DiscountPrice.ToString();
                    }
                }
                // The unlock flag is cleared after every album purchase, so it applies to one
                // purchase only.
                GameHelper.isVipUnlock = false;
            }
            // Closes the pay loading popup for every product id, including ids that match no
            // branch.
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close, null);

            // The non-short-circuit | evaluates both sides. Tracking runs when payment is not in
            // ad mode, or for VIP and album products.
            if (!GameHelper.IsAdModelOfPay() | isVip)
            {
                // Tracking needs a non-empty price that parses as a decimal in the current
                // culture.
                if (!string.IsNullOrEmpty(price) && decimal.TryParse(price, out var b))
                {
                    //注入数数
                    int payChannel = MaxPayManager.isIOSPay ? 0 : 1;
                    // The channel is "0" for iOS pay and "1" otherwise, and the currency is fixed
                    // as USD.
                    BIManager.Instance.TrackPurchase(price.As<double>(), "USD", payChannel.ToString(), type, "paid");
                    // Revenue is sent as price × 10000, truncated to int. For example, "4.99"
                    // gives 49900.
                    TrackKit.SendEvent(AfPurchaseTrack.Event, AfPurchaseTrack.Property.af_revenue, (int)((ObjectExtensions.As(price, 0 * 0m) * new decimal(10000))));
                    // The amount is sent in hundredths, so "4.99" gives 499. The callback only
                    // logs the result.
                    PurchasingManager.ApplePayCreate(new ApplePayData()
                    {
                        sku = type,
                        currency = "USD",
                        amount = (int) (ObjectExtensions.As(price, 0 * 0m) * new decimal(100)),
                        isCompleted = true
                    }, (ResponseData<ApplePayData> response) =>
                    {
                        Debug.Log($"[付费收益] Purchase-----type--{type}----{response.IsSuccess}");
                    });
                }
            }
        }

        /// <summary>
        /// This static dictionary is created once, so its contents are shared by every instance and
        /// outlive any one controller.
        /// </summary>
        public static Dictionary<string, string> adCallbackInfo = new Dictionary<string, string>();
    }
}

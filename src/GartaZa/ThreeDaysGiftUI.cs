/*
 * Popup for a three-day gift that the player pays for with rewarded-ad credits and then claims one
 * day at a time. Opening plays a Spine intro, loads the Multigift config into list and calls
 * InitView. InitView redraws the three day cards and picks the buy or claim button state from
 * saved data. InitView is also attached to HallManager's per-second event so countdowns stay
 * current, and OnClose detaches it. A claim calls getReward, which opens the multi-reward popup;
 * when that popup reports rewardMul_close, the saved claim index advances and the claim time is
 * stamped.
 */
using DG.Tweening;
using FairyGUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static FairyGUI.UIContentScaler;

namespace GartaZa
{
    public class ThreeDaysGiftUI : BaseUI
    {
        ThreeDaysGiftUICtrl ctrl;
        ThreeDaysGiftModel model;
        private FGUI.threeDaysGift.com_three_days ui;
        /// <summary>
        /// FXManager.SetFx fills this by reference; nothing in this class invokes it.
        /// </summary>
        Action closeCallback;
        /// <summary>
        /// Multigift rows 0, 1 and 2 describe days 1, 2 and 3; row 0 also carries the ad price and
        /// the second price.
        /// </summary>
        List<Multigift> list;

        public ThreeDaysGiftUI(ThreeDaysGiftUICtrl ctrl) : base(ctrl) {
            uiName = "ThreeDaysGiftUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo) {
            uiInfo.packageName = "threeDaysGift";
            uiInfo.assetName = "com_three_days";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit() {
           
        }

        protected override void OnClose() {
            // This pairs with the subscription at the end of OnOpenBefore; without it the
            // per-second refresh would keep touching this view after it closes.
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= InitView;
            GameHelper.showGameUI = true;
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.pack_close, null);
            GameHelper.CallShowTurn();
        }

        protected override void OnBind() {
            ui = baseUI as FGUI.threeDaysGift.com_three_days;
        }

        protected override void OnOpenBefore(object args) {
            PrivoVel.NetKit.TrackKit.SendEvent(GameHelper.GetEventName(), ADEventTrack.Property.three_days_gift_show, 1);
            list = ConfigSystem.GetConfig<Multigift>();
            ui.btn_close.SetClick(() =>
            {
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.ThreeDaysGiftUIClose, null);
                CtrlCloseUI();
            });
            // The reward groups stay hidden for 0.5 seconds so they appear after the intro
            // animation has started.
            ui.groups.visible = false;
            var ske_bg = SingletonUnity<FXManager>.Instance.SetFx<Spine.Unity.SkeletonAnimation>(ui.ani_bg, Fx_Type.fx_three_gift, ref closeCallback);
            ske_bg.state.SetAnimation(0, "3_days", false);
            // The Complete handler stays attached, so each time a clip finishes "3_days_dj" is set
            // again, and it keeps repeating after the first "3_days" pass.
            ske_bg.state.Complete += (a) =>
            {
                ske_bg.state.SetAnimation(0, "3_days_dj", false);
            };
            DOVirtual.DelayedCall(0.5f, () =>
            {
                ui.groups.visible = true;
            });
            // Drawing once immediately avoids an empty view until the first per-second tick.
            InitView();
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += InitView;
        }

        protected override void OnOpen(object args) {
        }

        protected override void OnHide() {
        }

        protected override void OnDisplay(object args) {
        }

        protected override void AddListener() {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.rewardMul_close, rewardMul_close);
        }

        protected override void RemoveListener() {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.rewardMul_close, rewardMul_close);
        }

        void pay_success(object str)
        {
           
        }

        /// <summary>
        /// Reacts to every rewardMul_close while this view listens. The current
        /// three_gift_got_index (1 to 3) picks the tracking event, then the index advances and the
        /// claim time is saved. For example, after the day-2 claim the index goes from 2 to 3, and
        /// initItem then marks day 2 as taken because 3 - 1 &gt; 1.
        /// </summary>
        void rewardMul_close(object str)
        {
            if (SaveData.GetSaveObject().three_gift_got_index==1)
            {
                PrivoVel.NetKit.TrackKit.SendEvent(ThreeDaysGiftEventTrack.Event, ThreeDaysGiftEventTrack.Property.three_day1_success, 1);
            }
            else if(SaveData.GetSaveObject().three_gift_got_index == 2)
            {
                PrivoVel.NetKit.TrackKit.SendEvent(ThreeDaysGiftEventTrack.Event, ThreeDaysGiftEventTrack.Property.three_day2_success, 1);
            }
            else if (SaveData.GetSaveObject().three_gift_got_index == 3)
            {
                PrivoVel.NetKit.TrackKit.SendEvent(ThreeDaysGiftEventTrack.Event, ThreeDaysGiftEventTrack.Property.three_day3_success, 1);
            }
            SaveData.GetSaveObject().three_gift_got_index++;
            SaveData.GetSaveObject().last_got_three_gift_time = GameHelper.GetNowTime();
        }
        /// <summary>
        /// Runs on open and every second, so every branch reassigns texts, controller states and
        /// click handlers from saved data rather than relying on earlier calls. pay_type 2 is the
        /// claim layout once the gift is owned, 1 is the priced layout when the game is not in
        /// ad-pay mode, and 0 is the ad-credit purchase layout.
        /// </summary>
        void InitView()
        {
            ui.text_have.text = Language.GetContentParams("owner_ad", AdExchangeManager.Instance.GetLookRewardADNum());
            ui.need_text.text = Language.GetContentParams("need_ad", list[0].Paid_price);
            initItem(0);
            initItem(1);
            initItem(2);

            var buyBtn = ui.btn_buypack;
            var btnText = ui.btn_buypack.GetChild("btn_text");
            if (SaveData.GetSaveObject().is_get_ThreeDaysGift)
            {
                ui.pay_type.selectedIndex = 2;
                // Claiming is blocked when the last claim fell today or when all three days are
                // taken (index above 3); the "pick_tomorrow" tip is shown only while the index is
                // below 3.
                var isToday = GameHelper.InToday(SaveData.GetSaveObject().last_got_three_gift_time, 0, true);
                var index = SaveData.GetSaveObject().three_gift_got_index;
                if(isToday || index > 3)
                {
                    ui.btn_get.grayed = true;
                    ui.btn_get.SetClick(() =>
                    {
                        if(index < 3)
                        {
                            GameHelper.ShowTips("pick_tomorrow");
                        }
                    });
                }
                else
                {
                    // After the first tap the handler becomes an empty one; the next per-second
                    // InitView call assigns it again from saved state.
                    ui.btn_get.SetClick(() =>
                    {
                        getReward();
                        ui.btn_get.SetClick(() => { });
                    });
                }
                
                // Returning keeps the purchase branches below from overwriting the claim layout.
                return;
            }
            if (!GameHelper.IsAdModelOfPay())
            {
                ui.pay_type.selectedIndex = 1;
                // The title shows row 0's Paid_price2 as formatted by Get102Str.
                decimal price2 = (decimal)list[0].Paid_price2;  
                ui.btn_max_pack.title = GameHelper.Get102Str(price2);

                if (SaveData.GetSaveObject().is_get_ThreeDaysGift)
                {
                    ui.btn_max_pack.enabled = false;
                    ui.btn_max_pack.SetClick(() =>
                    {
                    
                    });
                  
                    return;
                }
                ui.btn_max_pack.SetClick(() =>
                {
                   
                });
                return;
            }
            // Ad-credit mode: the buy button shows a claimed, buy, cooldown or watch-ad state.
            ui.pay_type.selectedIndex = 0;
          
            if (SaveData.GetSaveObject().is_get_ThreeDaysGift)
            {
                buyBtn.buy_state.selectedIndex = 0;
                buyBtn.can_buy.selectedIndex = 1;
                ui.btn_buypack.grayed = true;
                btnText.text = Language.GetContent("claimed");
                ui.btn_buypack.SetClick(() =>
                {
                   
                });
            }
            else
            {
                // Buying needs at least row 0's Paid_price in ad credits; with 5 credits and a
                // price of 3, a tap leaves 2. This handler only deducts credits and sends
                // tracking; it does not set is_get_ThreeDaysGift.
                if(AdExchangeManager.Instance.GetLookRewardADNum() >= list[0].Paid_price)
                {
                    buyBtn.buy_state.selectedIndex = 1;
                    buyBtn.can_buy.selectedIndex = 0;
                    buyBtn.SetClick(() =>
                    {
                        PrivoVel.NetKit.TrackKit.SendEvent(GameHelper.GetEventName(), ADEventTrack.Property.three_days_gift_buy_success, 1);
                        int num = AdExchangeManager.Instance.GetLookRewardADNum();
                        num -= (int)list[0].Paid_price;
                        AdExchangeManager.Instance.SetLookRewardADNum(num);
                        ui.btn_buypack.SetClick(() =>
                        {
                           
                        });
                    });
                }
                else
                {
                    // _watch_ad_cd is the time from which another ad may be watched. While it lies
                    // ahead, the button shows the remaining seconds in hour format: a cooldown of
                    // 1000 with now at 940 shows 60 seconds.
                    if(SaveData.GetSaveObject()._watch_ad_cd > GameHelper.GetNowTime())
                    {
                        buyBtn.buy_state.selectedIndex = 0;
                        buyBtn.can_buy.selectedIndex = 1;
                        btnText.text = CommonHelper.TimeFormat(SaveData.GetSaveObject()._watch_ad_cd - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Hour, "");
                        buyBtn.SetClick(() =>
                        {
                         
                        });
                    }
                    else
                    {
                        buyBtn.buy_state.selectedIndex = 0;
                        buyBtn.can_buy.selectedIndex = 0;
                        btnText.text = Language.GetContent("watch_ad");
                        buyBtn.SetClick(() =>
                        {
                            GameHelper.ShowVideoAd("ThreeDaysGift", (issuccess) =>         
                            {
                               
                                if (issuccess)
                                {
                                    // A successful ad starts a cooldown of exchangeCD from now and
                                    // redraws at once instead of waiting for the next tick.
                                    SaveData.GetSaveObject()._watch_ad_cd = (int)GameHelper.GetNowTime() + GameHelper.GetCommonModel().exchangeCD;
                                    InitView();
                                }
                            });
                            PrivoVel.NetKit.TrackKit.SendEvent(GameHelper.GetEventName(), ADEventTrack.Property.three_days_gift_click, 1);
                        });
                    }
                    
                }
                
            }
        }

        /// <summary>
        /// Fills one day card: index 0, 1 or 2 picks day1, day2 or day3, and any other index leaves
        /// item null. A card is marked taken when three_gift_got_index - 1 exceeds its index, and
        /// img_select2 is also shown on taken cards once the claim index passes 3. Slot item1
        /// always shows coins, and slots item2 onward show the row's props.
        /// </summary>
        void initItem(int index)
        {
            FGUI.threeDaysGift.com_item item = null;
            if (index == 0)
            {
                item = ui.day1;
            }
            else if(index == 1)
            {
                item = ui.day2;
            }
            else if(index == 2)
            {
                item = ui.day3;
            }
            if (SaveData.GetSaveObject().three_gift_got_index - 1 > index)
            {
                item.img_select.visible = true;
                if(SaveData.GetSaveObject().three_gift_got_index - 1 > 2)
                {
                    item.img_select2.visible = true;
                }
                   
            }
            if (index == 2)
            {
                // The day-3 card uses state 3 and first hides item2 to item4; the loop below then
                // shows as many slots as its row has props. Days 1 and 2 pick their state by prop
                // count, so a row with two props gives state 2 and fills item2 and item3.
                item.state.selectedIndex = 3;
                for (int i = 0; i < 3; i++)
                {
                    ((item.GetChild("item" + (i + 2).ToString())) as FGUI.threeDaysGift.item_reward).visible = false;
                }
            }
            else
            {
                item.state.selectedIndex = list[index].props_quantity.Length;
            }
            setItemUrl(item.item1.loader_,GiftType.coin);
            item.item1.lab_num.text = "x" + list[index].coins_quantity.ToString();
            for (int i = 0; i < list[index].props_quantity.Length; i++)
            {
                var rewardItem = (item.GetChild("item" + (i + 2).ToString())) as FGUI.threeDaysGift.item_reward;
                setItemUrl(rewardItem.loader_, (GiftType)list[index].props_type[i]);
                rewardItem.visible = true;
                rewardItem.lab_num.text = "x" + list[index].props_quantity[i].ToString();
            }
        }
        /// <summary>
        /// Maps a reward type to an image in the threeDaysGift package; any other type leaves the
        /// loader's url unchanged.
        /// </summary>
        void setItemUrl(GLoader loader ,GiftType urltype)
        {
            if(urltype == GiftType.coin)
            {
                loader.url = "ui://threeDaysGift/3DAYS_prs_001";
            }
            else if(urltype == GiftType.omoji)
            {
                loader.url = "ui://threeDaysGift/3DAYS_prs_003";
            }
            else if(urltype == GiftType.refresh)
            {
                loader.url = "ui://threeDaysGift/3DAYS_prs_002";

            }
            else if(urltype == GiftType.undo)
            {
                loader.url = "ui://threeDaysGift/3DAYS_prs_004";
            }
        }
        /// <summary>
        /// Uses the saved claim index (1 to 3) to mark the matching card and to read row index - 1,
        /// so index 2 reads list[1]. The reward list starts with type 101 and the coin amount,
        /// followed by each prop's type and quantity in config order. The index is not advanced
        /// here but in rewardMul_close, once the opened popup closes.
        /// </summary>
        void getReward()
        {
            var index = SaveData.GetSaveObject().three_gift_got_index;
            FGUI.threeDaysGift.com_item item = null;
            if (index == 1)
            {
                item = ui.day1;
            }
            else if (index == 2)
            {
                item = ui.day2;
            }
            else if (index == 3)
            {
                item = ui.day3;
            }

            item.img_select.visible = true;
          
            List<int> type = new List<int> ();
            List<int> reward = new List<int> ();
            type.Add(101);
            reward.Add(list[index -1].coins_quantity);
            for (int i = 0; i < list[index - 1].props_quantity.Length; i++)
            {
                type.Add(list[index - 1].props_type[i]);
                reward.Add(list[index - 1].props_quantity[i]);
            }

            GiftData giftData = new GiftData()
            {
                type = type,
                reward = reward,
            };
            uiCtrlDispatcher.Dispatch(UICtrlMsg.RewardMulNewUI_Open, giftData);
        }
    }


}

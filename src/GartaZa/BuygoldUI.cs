/*
 * Shows a popup shop built from the Paidcoins config, where each entry grants an amount and then
 * locks for its receive_CD seconds. The lock start for each entry is stored by entry index in the
 * save data's _goldtime array. GameHelper.IsAdModelOfPay() picks how paid entries are sold: they
 * are either exchanged for watched-ad counts through AdExchangeManager or bought through
 * MaxPayManager at a USD price, while unpaid entries are granted at once. While the shop is open,
 * initList and upWatchAdsBtn are subscribed to HallManager's UpdateSecondEvent, so countdowns
 * redraw each time it fires, and OnClose removes them. pay_success handles IAP_PAY_SUCCESS: it
 * maps the product key back to an entry index, stamps that entry's lock and plays the reward.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DontConfuse;
using FGUI.ZM_store_17;
using PrivoVel.Common.Extensions;
using PrivoVel.NetKit;
using UnityEngine;
using FairyGUI;
using Screen = UnityEngine.Screen;
namespace GartaZa
{
    //模型
    public class BuygoldModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }
    }

    //UI界面
    public class BuygoldUI : BaseUI
    {
        /// <summary>
        /// Loaded once per instance. An entry's position in this list is also the index into
        /// _goldtime, the rendered list item and the buy_gold{index} shop name, so config order has
        /// to line up with the save array.
        /// </summary>
        private readonly List<Paidcoins> list = ConfigSystem.GetConfig<Paidcoins>();
        private BuygoldUICtrl ctrl;
        private BuygoldModel model;
        private com_buygold ui;
        private List<Paidgift> _paidGiftList;
        private bool Isbuysuccess;
        private Spine.Unity.SkeletonAnimation pack_anims;
        private Spine.Unity.SkeletonAnimation no_ad_anims;
        private Action closeCallback;
        
        public BuygoldUI(BuygoldUICtrl ctrl) : base(ctrl)
        {
            uiName = "BuygoldUI";
            this.ctrl = ctrl;
        }
        
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_store_17";
            uiInfo.assetName = "com_buygold";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            // Undoes the SetDarkThough(false) made in OnOpenBefore.
            WebviewManager.Instance.SetDarkThough(true);
            GameHelper.showGameUI = true;
            //移除监听
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= initList;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= upWatchAdsBtn;
            // Lets other listeners react to the shop closing.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.pack_close);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_buygold;
        }

        protected override void OnOpenBefore(object args)
        {
            // Moves the gold bar down by the safe-area inset less 15, so an inset of 44 moves it
            // by 29.
            if (Screen.safeArea.y != 0)
                ui.top_gold.y += Screen.safeArea.y - 15;
            WebviewManager.Instance.SetDarkThough(false);
            // The same shop_show property goes to ADEventTrack.Event in ad-exchange mode and to
            // MaxPayEvent otherwise.
            TrackKit.SendEvent(GameHelper.IsAdModelOfPay() ? ADEventTrack.Event : ADEventTrack.MaxPayEvent, ADEventTrack.Property.shop_show, 1);
            _paidGiftList = ConfigSystem.GetConfig<Paidgift>();
            ui.top_gold.GetChild("text_gold").text = GameHelper.Get101Str((decimal)GameHelper.GetGoldNumber());
            // Controller page 0 is the ad-exchange layout and page 1 is the paid layout.
            ui.pay_type.selectedIndex = GameHelper.IsAdModelOfPay() ? 0 : 1;
            // InitView draws the list now, and the subscriptions below keep it current afterwards.
            InitView();
      
            //添加监听
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += initList;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += upWatchAdsBtn;
            // The cast gives null if com_head is another component type, and the next line would
            // then throw.
            var head = ui.com_head as FGUI.ZM_Common_01.btn_head;
            int id = DataMgr.PlayerAvatarId.Value;
            GameHelper.SetSelfAvatar(head.head.load_avatar, id);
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
            // pay_success runs for every IAP_PAY_SUCCESS while this view's listeners are
            // registered.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
        }


        /// <summary>
        /// Builds one reward that flies from the list item at index to the gold text, then hands it
        /// to the reward system through GetReward. On completion it waits 0.5 s and then counts the
        /// label over 1 s from DataMgr.Coin.Value minus gold up to GameHelper.GetGoldNumber(). With
        /// 1500 after a 500 grant, the label runs from 1000 to 1500.
        /// </summary>
        private void GetAward(decimal gold, int index)
        {
            Vector2 startPos = GameHelper.GetUICenterPosition(ui.gold_list.GetChildAt(index));
            Vector2 endPos = GameHelper.GetUICenterPosition(ui.top_gold.GetChild("text_gold"));
          
            RewardData rewardData = new RewardData();
            // Item id 101 and RewardOrigin.AdTask are the same for every entry, whether paid or
            // free.
            RewardSingleData tmpRewardData = new RewardSingleData(101, gold, RewardOrigin.AdTask)
            {
                startPosition = startPos,
                endPosition = new Vector2(endPos.x , endPos.y),
            };
            rewardData.AddReward(tmpRewardData);
            rewardData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;
            rewardData.AddCompleted(isScu =>
            {
                DOVirtual.DelayedCall(0.5f, () =>
                {
                    DOVirtual.Float((float)(DataMgr.Coin.Value-gold),GameHelper.GetGoldNumber(), 1f,
                        value => { ui.top_gold.GetChild("text_gold").text = GameHelper.Get101Str((decimal)value);});
                });
            });
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, rewardData);
        }


        /// <summary>
        /// str is the product key. ShopProductMap turns it into a numeric string such as "3", which
        /// is parsed as the entry index, so a non-numeric value makes int.Parse throw. A key
        /// missing from the map stamps nothing, but the view is still redrawn.
        /// </summary>
        private void pay_success(object str)
        {
            var strNumber = (string)str;
            if (PurchasingManager.ShopProductMap.TryGetValue(strNumber, out var shopName))
            {
                var index = int.Parse(shopName);
                // Starts the entry's lock at the current time and saves it before the reward
                // plays.
                SaveData.GetSaveObject()._goldtime[index] = (int)GameHelper.GetNowTime();
                SaveData.SaveDataFunc();
                GetAward(list[index].Actual_coins, index);
                var num = list[index].Payment_amount.ToString();
                Isbuysuccess = true;
            }

            InitView();
        }

        #region private functions

        private void InitView()
        {
            // The gold bar is display-only here.
            ui.top_gold.touchable = false;
            ui.btn_close.SetClick(() =>
            {
                // Closing goes through the controller message rather than closing the view
                // directly.
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.BuygoldUI_Close);
            });
            initList();
            upWatchAdsBtn();
            ui.btn_watch.SetClick(() =>
            {
                TrackKit.SendEvent(GameHelper.IsAdModelOfPay() ? ADEventTrack.Event : ADEventTrack.MaxPayEvent, ADEventTrack.Property.gold_click_ad, 1);
                // A completed ad sets the shared ad lock to now plus exchangeCD (now 1000 with
                // exchangeCD 3600 gives 4600). It then redraws the list at once, because the shown
                // ad count may change. The button itself updates on the next UpdateSecondEvent.
                GameHelper.ShowVideoAd("BuyGold", issuccess =>
                {
                    if (issuccess)
                    {
                        var cd = Convert.ToInt32(GameHelper.GetNowTime());
                        SaveData.GetSaveObject()._watch_ad_cd = cd + GameHelper.GetCommonModel().exchangeCD;
                        SaveData.SaveDataFunc();
                        initList();
                    }
                });
            });
        }

        private void initList()
        {
            // The renderer is assigned before numItems because setting numItems is what renders
            // each item through it.
            ui.gold_list.itemRenderer = setRemaintime;
            ui.gold_list.numItems = list.Count;
            SetTextString();
        }

        /// <summary>
        /// While now is before _watch_ad_cd, the button is disabled and shows the remaining seconds
        /// in hour format, so a lock at 4600 seen at 1000 shows 3600 seconds. Once the lock has
        /// passed, the button is re-enabled on controller page 0 and its label text is left as it
        /// was.
        /// </summary>
        public void upWatchAdsBtn()
        {
            var cd = SaveData.GetSaveObject()._watch_ad_cd;
            if (GameHelper.GetNowTime() < cd)
            {
                ui.btn_watch.enabled = false;
                ui.btn_watch.can_buy.selectedIndex = 1;
                ui.btn_watch.btn_text.text =
                    CommonHelper.TimeFormat(cd - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Hour);
            }
            else
            {
                ui.btn_watch.enabled = true;
                ui.btn_watch.can_buy.selectedIndex = 0;
            }
        }

        public void SetTextString()
        {
            // Shows the watched-ad count from AdExchangeManager through the text's ads variable.
            var numText = AdExchangeManager.Instance.GetLookRewardADNum();
            ui.text_my_ads.SetVar("ads", numText.ToString()).FlushVars();
        }

        /// <summary>
        /// Renders the entry at index. The entry is ready when its lock start plus receive_CD is
        /// before now: a start of 1000 with a CD of 3600 is ready at 4700, while at 4000 the button
        /// shows 600 seconds left. Ready entries get a click that calls rm_Gold, and locked ones
        /// get an empty handler.
        /// </summary>
        private void setRemaintime(int index, GObject obj)
        {
            var item = (buygold_item)obj;
            var time = 0;
            time = SaveData.GetSaveObject()._goldtime[index];

            item.coin_text.text = GameHelper.Get101Str(list[index].Actual_coins);
            item.index.selectedIndex = index > 6
                ? 6
                : index; // Art is defined on controller,the resource must be continuous between 0-6, or Art will be wrong  
            var is_paid = list[index].is_paid;
            // Reset first, because every refresh renders the items again and a controller page set
            // on an earlier pass would otherwise stay.
            item.btn_buy.index.selectedIndex = 0;

            item.off_text.text = list[index].Discount_rate + "%";


            // The discount badge shows only in paid mode with a rate above zero, and a free entry
            // hides it again further down.
            item.discount.visible = !GameHelper.IsAdModelOfPay() && list[index].Discount_rate > 0;

            if (list[index].Discount_rate != 0) item.off_text.text = list[index].Discount_rate + "%";


            Debug.Log($"GameHelper.IsAdModelOfPay()====={GameHelper.IsAdModelOfPay()}");
            if (time + list[index].receive_CD < GameHelper.GetNowTime())
            {
                item.btn_buy.can_buy.selectedIndex = 0;
                // In paid mode, free entries read "Free" and use art page 0, while paid ones show
                // Payment_amount2 formatted by getPrice.
                if (!GameHelper.IsAdModelOfPay())
                {
                    item.btn_buy.index.selectedIndex = 1;
                    item.text_ads.visible = false;
                    if (!is_paid)
                    {
                        item.btn_buy.btn_text.text = "Free";
                        item.discount.visible = false;
                        item.index.selectedIndex = 0;
                    }
                    else
                    {
                        var money = (decimal)list[index].Payment_amount2;
                        item.btn_buy.btn_text.text = money.getPrice();
                    }

                    item.btn_buy.SetClick(() => { rm_Gold(index); });
                }
                else
                {
                    var lookRewardAddNum = AdExchangeManager.Instance.GetLookRewardADNum();
                    var needAdsNum = (int)list[index].Payment_amount;
                    if (is_paid) item.text_ads.SetVar("num", needAdsNum.ToString()).FlushVars();
                    // In ad mode an entry can be claimed only once the watched-ad count reaches
                    // Payment_amount. Otherwise the label shows the required count, such as "5
                    // ADs".
                    if (lookRewardAddNum >= needAdsNum)
                    {
                        //达到可以兑换的条件
                        item.btn_buy.index.selectedIndex = 1;
                        if (!is_paid)
                        {
                            item.btn_buy.btn_text.text = Language.GetContent("free");
                            item.index.selectedIndex = 0;
                        }
                        else
                        {
                            item.btn_buy.btn_text.text = Language.GetContent("exchange");
                        }

                        item.btn_buy.SetClick(() => { rm_Gold(index); });
                    }
                    else
                    {
                        item.btn_buy.can_buy.selectedIndex = 0;
                        item.btn_buy.index.selectedIndex = 0;
                        item.btn_buy.btn_text.text = needAdsNum + " ADs";
                    }
                }
            }
            else
            {
                // For locked entries, unpaid ones keep art page 0, and in ad mode the required-ads
                // label is still filled for paid ones.
                if (!is_paid) item.index.selectedIndex = 0;
                if (!GameHelper.IsAdModelOfPay())
                {
                    item.text_ads.visible = false;
                }
                else if (is_paid)
                {
                    var needAdsNum = (int)list[index].Payment_amount;
                    item.text_ads.SetVar("num", needAdsNum.ToString()).FlushVars();
                }

                item.btn_buy.can_buy.selectedIndex = 1;
                item.btn_buy.index.selectedIndex = 1;
                item.btn_buy.btn_text.text = CommonHelper.TimeFormat(
                    time + list[index].receive_CD - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Hour);
                // Taps do nothing until the lock ends.
                item.btn_buy.SetClick(() => { });
            }
        }

        /// <summary>
        /// Unpaid entries are granted here at once. Paid entries only start an ad exchange or a
        /// store purchase, and their lock is stamped elsewhere, such as in pay_success.
        /// </summary>
        private void rm_Gold(int index)
        {
            if (!list[index].is_paid)
            {
                SaveData.GetSaveObject()._goldtime[index] = (int)GameHelper.GetNowTime();
                SaveData.SaveDataFunc();
                GetAward(list[index].Actual_coins, index);
                // Redraws so the entry shows its new lock.
                InitView();
            }
            else
            {
                var name = GetShopName(index);
                if (GameHelper.IsAdModelOfPay())
                {
                    AdExchangeData exchangeData = new AdExchangeData
                    {
                        ad_count = AdExchangeManager.Instance.GetCeilingNeedAds(name),
                        type = name,
                        shopName = $"buy_gold{index}"

                    };
                    Debug.Log($"amount============={exchangeData.ad_count}");
                    // ad_count comes from GetCeilingNeedAds for the SKU, not from Payment_amount.
                    AdExchangeManager.Instance.Exchange(exchangeData);
                }
                else
                {
                    // The price is sent in cents, so 1.99 becomes 199. Math.Round on a decimal
                    // rounds halves to even, so 0.125 becomes 12.
                    var price = (decimal)list[index].Payment_amount2;
                    ApplePayClass applePay = new ApplePayClass
                    {
                        amount = (int)(Math.Round(price * 100)),
                        sku = name,
                        currency = "USD",
                        shopName = $"buy_gold{index}",
                    };
                    MaxPayManager.Instance.Buy(applePay);
                }
            }
        }

        private string GetShopName(int index)
        {
            // The SKU is used both as the exchange type and as the store sku.
            return list[index].SKU;
        }

        #endregion
    }
}

/*
 * Routes store purchases either to the subscription call or to the one-time purchase call, posts
 * purchase records to the server, and sends analytics events for the purchase screens. The two
 * product maps turn product ids into index strings that become suffixes of event names.
 * SetShopMapValue can rewrite the shop indices from the Paidcoins config, so it must run before
 * events are sent if the config ids should apply.
 */
using GartaZa;
using System.Collections.Generic;
using UnityEngine;
using static ADEventTrack;
using Newtonsoft.Json;
using PrivoVel.Net;
using PrivoVel.NetKit;
using PrivoVel.Common.Base;
using System;

public class PurchasingManager
{
    /// <summary>
    /// Both lists are read from ConfigSystem when the type is initialized, so the config has to be
    /// loadable before this class is first used.
    /// </summary>
    private static readonly List<ApplePay> PayConfig = ConfigSystem.GetConfig<ApplePay>();
    private static readonly List<ApplePay2> PayConfig2 = ConfigSystem.GetConfig<ApplePay2>();
    /// <summary>
    /// Maps each shop product id to the suffix used in its click and receive event names; the
    /// default values are zero-based positions.
    /// </summary>
    public static readonly Dictionary<string, string> ShopProductMap = new Dictionary<string, string>()
    {
        {IAPPayManager.PRODUCT_SHOP_1, "0"},
        {IAPPayManager.PRODUCT_SHOP_2, "1"},
        {IAPPayManager.PRODUCT_SHOP_3, "2"},
        {IAPPayManager.PRODUCT_SHOP_4, "3"},
        {IAPPayManager.PRODUCT_SHOP_5, "4"},
    };
    public static readonly Dictionary<string, string> VipProductMap = new Dictionary<string, string>()
    {
        {IAPPayManager.PRODUCT_VIP_WEEK, "0"},
        {IAPPayManager.PRODUCT_VIP_MONTH, "1"},
        {IAPPayManager.PRODUCT_VIP_YEAR, "2"},
    };
    public static void Purchase(ApplePayData payData)
    {
        Debug.Log("[Apple Pay] unity Purchase--0-----: " + payData.sku);
        // Any sku containing "sub" anywhere is treated as a subscription. Both routes receive an
        // empty string and a no-op callback.
        if (payData.sku.Contains("sub"))
        {
            IAPPayManager.Instance.SubscribeProduct(payData.sku, "", () => { });
        }
        else
        {
            IAPPayManager.Instance.BuyProduct(payData.sku, "", () => { });
        }
        
    }

    public static void SetShopMapValue()
    {
        List<Paidcoins> list = ConfigSystem.GetConfig<Paidcoins>();
        if (list == null || list.Count <= 0)
        {
            return;
        }
        foreach (var value in list)
        {
            if (!string.IsNullOrEmpty(value.SKU) && ShopProductMap.ContainsKey(value.SKU))
            {
                // Only product ids already in the map are updated, and none are added. A config
                // row with id 3 sets its product's suffix to "2".
                ShopProductMap[value.SKU] = (value.id - 1).ToString();
            }
        }
    }

    public static void SendEventClickByName(string name, string type)
    {
        if (name == null)
        {
            return;
        }
        string clickEventName = null;
        string receiveEventName = null;
        string showEventName = null;
        // The fixed products are checked before the two maps. A name that matches nothing leaves
        // all three event names null, so no event is sent.
        if (name == IAPPayManager.PRODUCT_FIRST_GIFT)
        {
            clickEventName = Property.lucky_gift_click;
            receiveEventName = Property.lucky_gift_receive;
            showEventName = Property.first_pack_show;
        }
        else if (name == IAPPayManager.PRODUCT_REMOVE_ADS)
        {
            clickEventName = Property.remove_ad_click;
            receiveEventName = Property.remove_ad_receive;
            showEventName = Property.gift_show;
        }
        else if (name == IAPPayManager.PRODUCT_PASS_BONUS)
        {
            clickEventName = Property.master_pass_click;
            receiveEventName = Property.master_pass_receive;
            showEventName = Property.master_pass_show;
        }
        else if (name == IAPPayManager.PRODUCT_SPACE_BONUS)
        {
            clickEventName = Property.buy_one_click;
            receiveEventName = Property.buy_one_success;
            showEventName = Property.buy_one_show;
        }
        else if (ShopProductMap.ContainsKey(name))
        {
            string skin = ShopProductMap[name];
            clickEventName = Property.gold_click_ + skin;
            receiveEventName = Property.shop_receive_ + skin;
            showEventName = Property.shop_show;
        }
        else if (VipProductMap.ContainsKey(name))
        {
            // For example, PRODUCT_VIP_MONTH gives suffix "1", so a click sends vip_click_
            // followed by 1. The VIP show event is buy_one_show.
            string skin = VipProductMap[name];
            clickEventName = Property.vip_click_ + skin;
            receiveEventName = Property.vip_success_ + skin;
            showEventName = Property.buy_one_show;
        }
        // Only "success", "click" and "open" send anything, and each sends a single event with
        // count 1.
        if (type == "success")
        {
            if (receiveEventName != null)
            {
                PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.IOS_Pay_Event, receiveEventName, 1 );
            }
        }
        else if (type == "click")
        {
            if (clickEventName != null)
            {
                PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.IOS_Pay_Event, clickEventName, 1);
            }
        }
        else if (type == "open")
        {
            if (showEventName != null)
            {
                PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.IOS_Pay_Event, showEventName, 1);
            }
        }
    }
    
    public static void ApplePayCreate<T>(ApplePayData data, UnityEngine.Events.UnityAction<ResponseData<T>> onCompleted = null)
    {
        // Posts the data to the shop/applePayCreate endpoint and forwards the response to
        // onCompleted when one was given.
        SingletonMonoBehaviour<NetKit>.Instance.Post<T>("shop/applePayCreate", data, new UnityEngine.Events.UnityAction<ResponseData<T>>((response) =>
        {
            onCompleted?.Invoke(response);
        }), true, true, null);
    }
}

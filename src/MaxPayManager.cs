/*
 * Routes a purchase either to the store purchase flow or to a web payment service, then follows
 * web orders until the server gives a final state. Buy picks the route from a random roll against
 * a configured rate. MaxPay creates a server order, stores it in PlayerPrefs under
 * "three_pay_data" keyed by order id with status 1, and opens its payment page. PaySuccess()
 * starts a coroutine that queries each pending order every five seconds; the query callback writes
 * the new status back, sends tracking events and dispatches IAP_PAY_SUCCESS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using GartaZa;
using PrivoVel.Common.Base;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.UI;

public class MaxPayManager
{
    /// <summary>
    /// Single shared instance; the private constructor stops other instances.
    /// </summary>
    public static readonly MaxPayManager Instance = new MaxPayManager();

    private MaxPayManager()
    {
    }

    /// <summary>
    /// Shows the loading UI before routing; the web route closes it only once a server order is
    /// created.
    /// </summary>
    public void Buy(ApplePayClass _data)
    {
        if (!GameHelper.IsConnect())
        {
            GameHelper.ShowTips("no_connect");
            return;
        }

        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.PayloadingUI_Open);

        // Roll 0–99. With PayRate 30, rolls 0–29 take the store route and 30–99 the web route;
        // with the gift switch off every roll takes the store route. SKUs containing
        // "secret_albnums" always fall through to the web route.
        var xiayiguanMethod = new System.Random().Next(0, 100);
        var xiayiguanRate = GameHelper.GetCommonModel().PayRate;
        Debug.Log($"[max] paymentMethod:{xiayiguanMethod}  PayRate:{xiayiguanRate} _data.sku=={_data.sku}");

        if (!GameHelper.IsGiftSwitch() || xiayiguanMethod < xiayiguanRate)
        {
            if (!_data.sku.Contains("secret_albnums"))
            {
                // Marks that the store route is running.
                isIOSPay = true;
                PurchasingManager.Purchase(new ApplePayData()
                {
                    sku = _data.sku,
                    amount = _data.amount,
                    currency = _data.currency,
                    shopName = _data.shopName,
                    type = _data.type
                });
                return;
            }
        }

        // Stops a poll coroutine that may still run before a new web order starts.
        StopPayCoroutine();
        isIOSPay = false;

        // Kept on the save object so MaxPay's callback can attach the server order id to it.
        SaveData.GetSaveObject().max_pay_object = _data;
        MaxPay(_data);
    }

    //聚合支付
    public void MaxPay(ApplePayClass data_)
    {
        Debug.Log("[kestrel] MaxPay----- " + JsonConvert.SerializeObject(data_));
        var paydata = data_;
        // Records when the payment began, in seconds since game start.
        SaveData.pay_time = Time.time;

        #region 支付点击跟踪事件

        // Sends one click event per purchase: the first matching branch wins, and an SKU matching
        // none sends nothing. Shop and VIP SKUs append their mapped value to the event name; album
        // SKUs append the text after the prefix, so "secret_albnums3" appends "3".
        if (data_.sku == IAPPayManager.PRODUCT_SPACE_BONUS)
        {
            TrackKit.SendEvent(ADEventTrack.MaxPayEvent, ADEventTrack.Property.buy_one_click, 1);
        }
        else if (data_.sku == IAPPayManager.PRODUCT_REMOVE_ADS)
        {
            TrackKit.SendEvent(ADEventTrack.MaxPayEvent, ADEventTrack.Property.remove_ad_click, 1);
        }
        else if (data_.sku == IAPPayManager.PRODUCT_FIRST_GIFT)
        {
            TrackKit.SendEvent(ADEventTrack.MaxPayEvent, ADEventTrack.Property.lucky_gift_click, 1);
        }
        else if (data_.sku != null && (PurchasingManager.ShopProductMap.TryGetValue(data_.sku, out var result)))
        {
            TrackKit.SendEvent(ADEventTrack.MaxPayEvent, ADEventTrack.Property.gold_click_ + result, 1);
        }
        else if (data_.sku.StartsWith("secret_albnums"))
        {
            string numberPart = data_.sku.Substring("secret_albnums".Length);
            TrackKit.SendEvent(ADEventTrack.MaxPayEvent, ADEventTrack.Property.secret_albums_click_ + numberPart, 1);
        }
        else if (data_.sku != null && (PurchasingManager.VipProductMap.TryGetValue(data_.sku, out var vipResult)))
        {
            TrackKit.SendEvent(ADEventTrack.MaxPayEvent, ADEventTrack.Property.vip_click_ + vipResult, 1);
        }
        else if (data_.sku == IAPPayManager.PRODUCT_PASS_BONUS)
        {
            TrackKit.SendEvent(ADEventTrack.MaxPayEvent, ADEventTrack.Property.master_pass_click, 1);
        }

        #endregion

        // Only the amount is sent to create the order.
        var TMdata = new PayerData();
        TMdata.Amount = data_.amount;

        //TM支付
        NetKit.Instance.Post<orderData>("shop/paMPayIn", TMdata, response =>
        {
            // A failed response does nothing here, so no order is stored and no page opens.
            if (response.IsSuccess)
            {
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close);

                SaveData.GetSaveObject().max_pay_object.innerOrderId = response.Data.order_id;

                // Status 1 marks the order as pending; ProcessPayData polls only entries with this
                // status.
                paydata.status = 1;
                SavePayData(response.Data.order_id, paydata);
                isPay = true;
                //打开浏览器支付
                OpenBrowser.OpenURL(response.Data.pay_url);
            }
        });
    }

    /// <summary>
    /// Reads the whole stored map, using "{}" when the key is absent, inserts or overwrites the
    /// entry for orderId and writes the full map back, so each call rewrites every stored order.
    /// </summary>
    public void SavePayData(string orderId, ApplePayClass payData)
    {
        Dictionary<string, ApplePayClass> payDataDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, ApplePayClass>>(
                PlayerPrefs.GetString("three_pay_data", "{}"));

        if (payDataDictionary.ContainsKey(orderId))
        {
            payDataDictionary[orderId] = payData;
        }
        else
        {
            payDataDictionary.Add(orderId, payData);
        }

        PlayerPrefs.SetString("three_pay_data", JsonConvert.SerializeObject(payDataDictionary));
    }

    /// <summary>
    /// Returns null when the order id has no entry.
    /// </summary>
    public ApplePayClass GetPayData(string orderId)
    {
        Dictionary<string, ApplePayClass> payDataDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, ApplePayClass>>(
                PlayerPrefs.GetString("three_pay_data", "{}"));

        if (payDataDictionary.ContainsKey(orderId))
        {
            return payDataDictionary[orderId];
        }

        return null;
    }
    
    /// <summary>
    /// True when at least one stored order is still pending with status 1; an empty map gives
    /// false.
    /// </summary>
    public bool GetPayStatus()
    {
        bool status = false;
        Dictionary<string, ApplePayClass> payDataDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, ApplePayClass>>(
                PlayerPrefs.GetString("three_pay_data", "{}"));
        if (payDataDictionary == null)
        {
            return false;
        }
        foreach (var pair in payDataDictionary)
        { 
            if (pair.Value.status == 1)
            {
                status = true;
                break;
            }
        }
        return status;
    }

    /// <summary>
    /// The map is read once, so status changes written during the loop are not seen by later entry
    /// checks. Orders are visited in descending order of their id strings. For each pending order
    /// it queries the server, waits five seconds for the callback to set PayStatus, and repeats
    /// while the answer is still 1; any other status or a failed request moves on to the next
    /// order.
    /// </summary>
    public IEnumerator ProcessPayData()
    {
        Dictionary<string, ApplePayClass> payDataDictionary =
            JsonConvert.DeserializeObject<Dictionary<string, ApplePayClass>>(PlayerPrefs.GetString("three_pay_data"
                , "{}"));
        foreach (var entry in payDataDictionary.OrderByDescending(pair => pair.Key))
        {
            if (entry.Value.status == 1)
            {
                var keepRequesting = true;
                while (keepRequesting)
                {
                    PaySuccess(entry.Key);
                    // Gives the query callback time to update PayStatus before it is checked.
                    yield return new WaitForSeconds(5.0f);
                    if (PayStatus != 1)
                    {
                        // Reset so the next order starts with no result.
                        PayStatus = -1;
                        keepRequesting = false;
                    }

                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Leaves the PayCoroutine field set after stopping it.
    /// </summary>
    public void StopPayCoroutine()
    {
        if (PayCoroutine != null)
            CrazyAsyKit.StopCoroutine(PayCoroutine);
    }

    /// <summary>
    /// Set true once a web payment page has been opened.
    /// </summary>
    public static bool isPay = false;
    public static bool isIOSPay = false;
    private Coroutine PayCoroutine;
    /// <summary>
    /// Last status from the order query; -1 means none yet or a failed request.
    /// </summary>
    private int PayStatus = -1;

    /// <summary>
    /// Keeps the handle so Buy can stop polling before a new web order.
    /// </summary>
    public void PaySuccess()
    {
        PayCoroutine = CrazyAsyKit.StartCoroutine(ProcessPayData());
    }


    /// <summary>
    /// Queries one order and acts on the status it returns; all the work runs inside the network
    /// callback.
    /// </summary>
    public void PaySuccess(string orderId)
    {
        maxOrder orderdata = new maxOrder();
        orderdata.order_id = orderId;
        SingletonMonoBehaviour<NetKit>.Instance.Post<orderState>("shop/paMPayOrderQuery", orderdata,
            response =>
            {
                Debug.Log($"max 支付订单查询: id= {orderId}  is succ={response.IsSuccess}");
                if (response.IsSuccess)
                {
                    // Read by ProcessPayData's wait loop to decide whether to query again.
                    PayStatus = response.Data.status;
                    if (response.Data.status == 1)
                    {
                        var applePayClass = GetPayData(orderId);
                        if (applePayClass != null)
                        {
                            applePayClass.status = 1;
                            // Written under the order id returned by the server.
                            SavePayData(response.Data.order_id, applePayClass);
                        }
                    }
                    else if (response.Data.status == 2) //成功
                    {
                        var applePayClass = GetPayData(orderId);
                        if (applePayClass != null)
                        {
                            applePayClass.status = 2;
                            SavePayData(response.Data.order_id, applePayClass);
                        }

                        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close);

                        #region 支付付钱后跟踪事件

                        // Each branch checks whether the related UI is open and sends its success
                        // event. An SKU matching no branch logs and throws, so the dispatch and
                        // the status-4 update below are not reached.
                        if (applePayClass.sku == IAPPayManager.PRODUCT_SPACE_BONUS)
                        {
                            HandleSku(applePayClass.sku, "AddViewUI", ADEventTrack.Property.buy_one_success);
                        }
                        else if (applePayClass.sku == IAPPayManager.PRODUCT_REMOVE_ADS)
                        {
                            HandleSku(applePayClass.sku, "PackrewardUI", ADEventTrack.Property.remove_ad_receive);
                        }
                        else if (applePayClass.sku == IAPPayManager.PRODUCT_FIRST_GIFT)
                        {
                            HandleSku(applePayClass.sku, "PackrewardUI", ADEventTrack.Property.lucky_gift_receive);
                        }
                        else if (applePayClass.sku != null &&
                                 (PurchasingManager.ShopProductMap.TryGetValue(applePayClass.sku, out var result)))
                        {
                            string eventName = ADEventTrack.Property.shop_receive_ + result;
                            HandleSku(applePayClass.sku, "BuygoldUI", eventName);
                        }
                        else if (applePayClass.sku == IAPPayManager.PRODUCT_PASS_BONUS)
                        {
                            HandleSku(applePayClass.sku, "PassViewUI", ADEventTrack.Property.master_pass_receive);
                        }
                        else if (applePayClass.sku.StartsWith("secret_albnums"))
                        {
                            string numberPart = applePayClass.sku.Substring("secret_albnums".Length);
                            string eventName = ADEventTrack.Property.secret_albums_success_ + numberPart;
                            HandleSku(applePayClass.sku, "SecretAlbumsNextUI", eventName);
                        }
                        else if (applePayClass.sku != null &&
                                 (PurchasingManager.VipProductMap.TryGetValue(applePayClass.sku, out var resultVip)))
                        {
                            string eventName = ADEventTrack.Property.vip_success_ + resultVip;
                            HandleSku(applePayClass.sku, "VipClubViewUI", eventName);
                        }
                        else
                        {
                            Debug.LogError("Unknown SKU: " + applePayClass.sku);
                            throw new ArgumentException("Unknown SKU");
                        }

                        #endregion


                        string goods_name = "";
                        goods_name = applePayClass.sku;
                        // Sends the SKU as the payload of the pay-success message.
                        BaseDispatcher<GameDispatcher, uint, object>.Instance
                            .Dispatch(GameMsg.IAP_PAY_SUCCESS, goods_name);
                        // One second later the save-object order is cleared and the stored status
                        // goes from 2 to 4, so the order is no longer pending or polled.
                        DOVirtual.DelayedCall(1, () =>
                        {
                            SaveData.GetSaveObject().max_pay_object = null;
                            var payClass = GetPayData(orderId); //成功的话再原来的基础上修改聚合订单状态
                            if (payClass != null)
                            {
                                payClass.status = 4;
                                SavePayData(response.Data.order_id, payClass);
                            }
                        });
                    }

                    else if (response.Data.status == 3)
                    {
                        // Status 3 is stored as failed and handed to OnPayFailed.
                        var applePayClass = GetPayData(orderId);
                        if (applePayClass != null)
                        {
                            applePayClass.status = 3;
                            SavePayData(response.Data.order_id, applePayClass);
                        }

                        OnPayFailed(orderId);
                    }
                    else
                    {
                        // Any other status is handled as complete after one second: stored as 4,
                        // loading closed and IAP_PAY_SUCCESS dispatched, without the tracking
                        // events of the status-2 path.
                        DOVirtual.DelayedCall(1, () =>
                        {
                            var applePayClass = GetPayData(orderId); //成功的话再原来的基础上修改聚合订单状态
                            if (applePayClass != null)
                            {
                                applePayClass.status = 4;
                                SavePayData(response.Data.order_id, applePayClass);
                            }


                            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close);

                            SaveData.GetSaveObject().max_pay_object = null;

                            // 友推-上报聚合支付成功
                            if (applePayClass.sku.Contains("shop"))
                            {
                                var goods_name = applePayClass.shopName;
                            }
                            else
                            {
                                var goods_name = applePayClass.sku;
                            }

                            BaseDispatcher<GameDispatcher, uint, object>.Instance
                                .Dispatch(GameMsg.IAP_PAY_SUCCESS, applePayClass.sku);
                        });
                    }
                }
                else
                {
                    // A failed request ends the wait loop in ProcessPayData for this order.
                    PayStatus = -1;
                }
            });
    }
    
    
    /// <summary>
    /// Logs any exception together with the SKU, then rethrows it to the caller.
    /// </summary>
    bool HandleSku(string sku, string uiConst, string successEvent)
    {
        bool isOpen;
        try
        {
            isOpen = CheckIsOpen(uiConst);
            TrackKit.SendEvent(ADEventTrack.MaxPayEvent, successEvent, 1);
        }
        catch (Exception ex)
        {
            Debug.LogError($"Error handling SKU {sku}: {ex.Message}");
            throw;
        }

        return isOpen;
    }

    public void reCreatPur()
    {
    }

    /// <summary>
    /// Does nothing when the order is not stored; otherwise it closes loading, reports the failure
    /// with "paid_err" and clears the save-object order one second later.
    /// </summary>
    public void OnPayFailed(string orderId)
    {
        ApplePayClass applePayClass = GetPayData(orderId);


        if (applePayClass != null)
        {
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close);

            //友推-订单购买失败
            BIManager.Instance.TrackPurchase(applePayClass.amount, applePayClass.currency, "1", applePayClass.sku,
                "paid_err");

            DOVirtual.DelayedCall(1, () => { SaveData.GetSaveObject().max_pay_object = null; });
        }
    }

    /// <summary>
    /// 判断ui是否显示
    /// </summary>
    /// <param name="name">ui名称</param>
    /// <returns></returns>
    bool CheckIsOpen(string name)
    {
        return SingletonUnity<UIManager>.Instance.IsExistUI(name);
    }

    /// <summary>
    /// Returns Actual_coins of the config row at index, or 0 when the list is empty or shorter than
    /// index + 1.
    /// </summary>
    static decimal GetGoldRewradNum(int index)
    {
        decimal cashGold = 0m;
        List<Paidcoins> goldCoins = ConfigSystem.GetConfig<Paidcoins>();
        if (goldCoins.Count > 0 && goldCoins.Count > index)
        {
            cashGold = (decimal)goldCoins[index].Actual_coins;
        }

        return cashGold;
    }

    /// <summary>
    /// 支付后发放奖励
    /// </summary>
    /// <param name="goldNum"></param>
    void GetPayReward(decimal goldNum)
    {
        // A zero amount grants nothing and dispatches no event.
        if (goldNum == 0)
        {
            return;
        }

        // Start point of the flying reward animation.
        Vector2 startPosition = new Vector2(540f, 960f);
        RewardData rewardData = new RewardData();
        RewardSingleData rewardSingleData =
            new RewardSingleData(101, goldNum, RewardOrigin.AdTask, 0)
            {
                startPosition = startPosition
            };
        rewardData.AddReward(rewardSingleData);
        // The flags combine, so the reward both updates the shown value and plays the fly
        // animation.
        rewardData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;

        //分发获得奖励事件
        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, rewardData);
    }
}

/// <summary>
/// Request body for the order status query.
/// </summary>
public class maxOrder
{
    [JsonProperty("order_id")] public string order_id;//聚合订单id
}

/// <summary>
/// Order record sent to the store flow and stored per order in PlayerPrefs; this class sets status
/// to 1 pending, 2 paid, 3 failed or 4 finished. Currency defaults to "USD".
/// </summary>
public class ApplePayClass
{
    [JsonProperty("innerOrderId")] public string innerOrderId; // 内部订单ID

    [JsonProperty("transactionId")] public string transactionId; // 交易ID

    [JsonProperty("currency")] public string currency = "USD"; // 货币

    [JsonProperty("amount")] public int amount; // 金额

    [JsonProperty("sku")] public string sku; // 商品SKU

    [JsonProperty("status")] public int status; // 订单状态

    [JsonProperty("shopName")] public string shopName; // 支付商品名称

    [JsonProperty("type")] public string type; // 类型
}

/*
 * Lets players trade a stored count of watched rewarded ads for products instead of paying, and
 * drives the buttons that offer that trade. Screens register a button and a callback per product
 * key through SetWatchAd. Start subscribes a once-per-second refresh that shows each registered
 * button a cooldown timer, an exchange action or a watch-ad action. Watching an ad sets a shared
 * cooldown stamp in the save object and restarts the refresh. Exchange deducts the required count
 * and later dispatches the payment-success message with the product key. Destroy unsubscribes and
 * drops the registered buttons and callbacks.
 */
using DG.Tweening;
using FGUI.ZM_Common_01;
using Newtonsoft.Json;
using GartaZa;
using PrivoVel.NetKit;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdExchangeManager
{

    public const string MakeupAd = "MakeupAd";
    public const string SavingPotMakeupAd = "SavingPotMakeupAd";
    public const string MakeupLVAd = "MakeupLVAd";
    
    public static readonly AdExchangeManager Instance = new AdExchangeManager();

    private AdExchangeManager()
    {

    }

    /// <summary>
    /// Buttons keyed by product name; updateWatchCD walks these every second, and a later
    /// SetWatchAd with the same key replaces the earlier button.
    /// </summary>
    private Dictionary<string, btn_watchAd> btn_WatchAd = new Dictionary<string, btn_watchAd>();
    /// <summary>
    /// Keyed the same way, but RunAllAction invokes every callback after any watched ad, not just
    /// the one for the clicked key.
    /// </summary>
    private Dictionary<string, Action> ActionSetText = new Dictionary<string, Action>();
    int ad_cool_down = ConfigSystem.GetCommonConf().exchangeCD;
    CommonModel config = ConfigSystem.GetCommonConf();
    /// <summary>
    /// Paid gift rows are read by position: index 0 prices the first gift and index 1 remove-ads,
    /// so the config needs at least two rows.
    /// </summary>
    List<Paidgift> packdata = ConfigSystem.GetConfig<Paidgift>();
    List<Multigift> threeDayData = ConfigSystem.GetConfig<Multigift>();
    List<Paidcoins> coinList = ConfigSystem.GetConfig<Paidcoins>();

    public void Exchange(AdExchangeData _data)
    {
        // Rejects a call within 5 seconds of the last accepted one: with rm_time 10.0, a call at
        // 13.0 returns without touching the timestamp, while one at 15.0 proceeds.
        if (Time.time - SaveData.rm_time < 5)
        {
            GameHelper.ShowTips("click_too_frequent", true);
            return;
        }
        // Stamped before the count check, so a call that fails for lack of ads still starts a new
        // 5-second window.
        SaveData.rm_time = Time.time;
        //获取本地看广告所得充值物
        int count = GetLookRewardADNum();
        // Example: a stored total of 7 and ad_count 5 leaves 2; a total of 4 shows no_ad_count and
        // changes nothing.
        if (count >= _data.ad_count)
        {
            //扣除本地数值
            SetLookRewardADNum(count - _data.ad_count);

            SendEventClickByName(_data.type, "success");
            // Dispatched 0.1 s later through a DOTween delayed call, after the count is already
            // reduced and the event sent.
            DOVirtual.DelayedCall(0.1f,() =>
            {
                GameDispatcher.Instance.Dispatch(GameMsg.IAP_PAY_SUCCESS, _data.type);
            });
        }
        else
        {
            GameHelper.ShowTips("no_ad_count", true);
        }
    }

    // 观看广告
    public void ShowVideoAd(string adName, Action _action)
    {
        GameHelper.ShowVideoAd(adName, (isSuccess) =>
        {
            if (isSuccess)
            {
                _action?.Invoke();
            }
        });
    }

    /// <summary>
    /// The button is not refreshed here; it changes on the next updateWatchCD tick or Start.
    /// </summary>
    public void SetWatchAd(string key, btn_watchAd _btn, Action action)
    {
        if(!btn_WatchAd.ContainsKey(key))
        {
            btn_WatchAd.Add(key, _btn);
        }
        else
        {
            btn_WatchAd[key] = _btn;
        }

        if(!ActionSetText.ContainsKey(key))
        {
            ActionSetText.Add(key, action);
        }
        else
        {
            ActionSetText[key] = action;
        }
    }
    /// <summary>
    /// 移除监听
    /// </summary>
    private void removeWatchAd()
    {
        btn_WatchAd.Clear();
    }

    /// <summary>
    /// _watch_ad_cd is one absolute stamp shared by all buttons, so one watched ad puts every
    /// unaffordable button on cooldown.
    /// </summary>
    private void updateWatchCD()
    {
        var next_watch_ad_time = SaveData.GetSaveObject()._watch_ad_cd;
        foreach (var item in btn_WatchAd)
        {
            var abc = item.Key == IAPPayManager.PRODUCT_FIRST_GIFT && SaveData.GetSaveObject().is_get_packreward;
            var bbb = item.Key == IAPPayManager.PRODUCT_REMOVE_ADS && SaveData.GetSaveObject().is_get_removead;
            if (abc || bbb)
            {
                item.Value.enabled = false;
                continue;
            }
            // The timer shows only while the cooldown runs and the total is short of the price; an
            // affordable button stays active. Example: stamp 1000, now 940 shows 60 seconds in
            // hour format.
            if (GameHelper.GetNowTime() < next_watch_ad_time && !checkIsCanReceive(item.Key))
            {
                item.Value.enabled = false;
                item.Value.can_buy.selectedIndex = 1;
                item.Value.btn_text.text = CommonHelper.TimeFormat(next_watch_ad_time - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Hour);
            }
            else
            {
                item.Value.enabled = true;
                item.Value.can_buy.selectedIndex = 0;
                checkBtnState(item.Value, item.Key);
            }
        }
    }
    /// <summary>
    /// 获取本地随机消耗广告数
    /// </summary>
    /// <returns></returns>
    public int GetCeilingNeedAds(string name)
    {
        // Unmatched names return -1, which any non-negative total meets in checkIsCanReceive.
        int result = -1;
        if (name == IAPPayManager.PRODUCT_SPACE_BONUS)
        {
            // Config prices are fractional and rounded up: 2.5 becomes 3.
            result = (int)Math.Ceiling(config.addspace);
        }
        else if (name == IAPPayManager.PRODUCT_PASS_BONUS)
        {
            result = (int)Math.Ceiling(config.Passportgift);
        }
        else if (name == IAPPayManager.PRODUCT_FIRST_GIFT)
        {
            result = (int)Math.Ceiling(packdata[0].Paid_price);
        }
        else if (name == IAPPayManager.PRODUCT_REMOVE_ADS)
        {
            result = (int)Math.Ceiling(packdata[1].Paid_price);
        }
        else if (name == IAPPayManager.PRODUCT_SHOP_1)
        {
            result = (int)Math.Ceiling(getCoinNeedAds(name));
        }
        else if (name == IAPPayManager.PRODUCT_SHOP_2)
        {
            result = (int)Math.Ceiling(getCoinNeedAds(name));
        }
        else if (name == IAPPayManager.PRODUCT_SHOP_3)
        {
            result = (int)Math.Ceiling(getCoinNeedAds(name));
        }
        else if (name == IAPPayManager.PRODUCT_SHOP_4)
        {
            result = (int)Math.Ceiling(getCoinNeedAds(name));
        }
        else if (name == IAPPayManager.PRODUCT_SHOP_5)
        {
            result = (int)Math.Ceiling(getCoinNeedAds(name));
        }else if(name == MakeupAd || name == SavingPotMakeupAd || name == MakeupLVAd)
        {
            result = 9999;
        }
        
        return result;
    }
    
    /// <summary>
    /// Returns 0 when no SKU matches, which makes the price 0 ads.
    /// </summary>
    double getCoinNeedAds(string sku)
    {
        Paidcoins paidcoins = coinList.FirstOrDefault(c => c.SKU == sku);
        if (paidcoins != null)
        {
            return paidcoins.Payment_amount;
        }
        return 0d;
    }

    /// <summary>
    /// 检查观看广告
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    bool checkIsCanReceive(string name)
    {
        return (GetLookRewardADNum() >= GetCeilingNeedAds(name));
    }

    void checkBtnState(btn_watchAd item, string key)
    {
        item.SetClick(() =>
        {
        }, false);
        if (checkIsCanReceive(key))
        {
            item.buy_state.selectedIndex = 1;
            item.SetClick(() =>
            {
                // Disabled before Exchange so a double tap cannot spend twice; the next refresh
                // decides its state again.
                item.enabled = false;
                AdExchangeData _data = new AdExchangeData
                {
                    type = key,
                    ad_count = GetCeilingNeedAds(key)
                };
                Exchange(_data);
            }, false);
        }
        else
        {
            item.buy_state.selectedIndex = 0;
            var abc = key == IAPPayManager.PRODUCT_FIRST_GIFT && SaveData.GetSaveObject().is_get_packreward;
            var bbb = key == IAPPayManager.PRODUCT_REMOVE_ADS && SaveData.GetSaveObject().is_get_removead;
            if (abc || bbb)
            {
                item.enabled = false;
                item.SetClick(() =>
                {
                }, false);
                return;
            }

            // Watch-ad path: logs a click, plays the buy_add_one ad, and only on success runs
            // every registered callback; this handler does not change the stored total itself.
            item.SetClick(() =>
            {
                SendEventClickByName(key, "click");
                ShowVideoAd("buy_add_one",()=>
                {
                    RunAllAction();
                    item.enabled = false;
                    // Sets the stamp to now plus ad_cool_down, e.g. 5000 + 300 = 5300, and
                    // restarts the refresh so the timer appears.
                    TimerHelper.mEasy.AddTimer(0.1f, () =>
                    {
                        int nNow = Convert.ToInt32(GameHelper.GetNowTime());
                        SaveData.GetSaveObject()._watch_ad_cd = nNow + this.ad_cool_down;
                        startAction();
                    });
                });
            }, false);
        }
    }

    void RunAllAction()
    {
        foreach (var item in ActionSetText)
        {
            item.Value?.Invoke();
        }
    }

    void startAction()
    {
        // Removing first keeps a single subscription; Start and every watched ad both call this,
        // and a double subscription would refresh twice per second.
        stopAction();
        HallManager.Instance.UpdateSecondEvent += updateWatchCD;
    }

    void stopAction()
    {
        HallManager.Instance.UpdateSecondEvent -= updateWatchCD;
    }

    public int GetLookRewardADNum()
    {
        return DataMgr.AdWatchCount.Value;
    }

    /// <summary>
    /// Overwrites rather than adds, so callers pass the final value, as Exchange does with count
    /// minus price.
    /// </summary>
    public void SetLookRewardADNum(int nums)
    {
        DataMgr.AdWatchCount.Value = nums;
    }

    /// <summary>
    /// 看广告 充值 记录
    /// </summary>
    public void Start()
    {
        // Refreshes once immediately so buttons are correct before the first tick.
        startAction();
        updateWatchCD();
    }

    /// <summary>
    /// Buttons must be registered again through SetWatchAd before a later Start shows anything.
    /// </summary>
    public void Destroy()
    {
        stopAction();
        removeWatchAd();
        ActionSetText.Clear();
    }

    /// <summary>
    /// Shop products append their ShopProductMap value to a prefix. Unmapped names, or a type other
    /// than click or success, send nothing.
    /// </summary>
    public void SendEventClickByName(string name,string type)
    {
        // 映射关系配置
        string clickProperty1 = "";
        string successProperty1 = "";

        if (name == IAPPayManager.PRODUCT_FIRST_GIFT)
        {
            clickProperty1 = ADEventTrack.Property.lucky_gift_click;
            successProperty1 = ADEventTrack.Property.lucky_gift_receive;
        }
        else if (name == IAPPayManager.PRODUCT_REMOVE_ADS)
        {
            clickProperty1 = ADEventTrack.Property.remove_ad_click;
            successProperty1 = ADEventTrack.Property.remove_ad_receive;
        }
        else if (name == IAPPayManager.PRODUCT_PASS_BONUS)
        {
            clickProperty1 = ADEventTrack.Property.master_pass_click;
            successProperty1 = ADEventTrack.Property.master_pass_receive;
        }
        else if (name == IAPPayManager.PRODUCT_SPACE_BONUS)
        {
            clickProperty1 = ADEventTrack.Property.buy_one_click;
            successProperty1 = ADEventTrack.Property.buy_one_success;
        }
        else if (PurchasingManager.ShopProductMap.TryGetValue(name, out _))
        {
            clickProperty1 = ADEventTrack.Property.gold_click_ + PurchasingManager.ShopProductMap[name];
            successProperty1 = ADEventTrack.Property.shop_receive_ + PurchasingManager.ShopProductMap[name];
        }

        // 发送对应事件
        if (type == "success" && successProperty1 != "")
        {
            PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.Event, successProperty1, 1);
        }
        else if (type == "click" && clickProperty1 != "")
        {
            PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.Event, clickProperty1, 1);
        }
    }
}

public class EventTrackMapping
{
    public string EventKey { get; set; }              // 事件的 Event 字段，如 "011_ad_survey"
    public Func<string, string> ClickProperty { get; set; }      // 点击时要发送的属性
    public Func<string, string> SuccessProperty { get; set; }    // 成功时要发送的属性
}

/// <summary>
/// type is the product key; ad_count is the number of stored ads to spend.
/// </summary>
public class AdExchangeData
{
    [JsonProperty("type")]
    public string type;
    [JsonProperty("ad_count")]
    public int ad_count;
    [JsonProperty("shopName")]
    public string shopName;
}

public class orderState
{
    [JsonProperty("order_id")]
    public string order_id;
    [JsonProperty("status")]
    public int status;
}
public class orderData
{
    [JsonProperty("order_id")]
    public string order_id;
    [JsonProperty("pay_url")]
    public string pay_url;
}

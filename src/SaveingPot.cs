/*
 * Holds one savings-pot entry as stored in the save history: its target amount, timers, counters
 * and coupon records. It also has a helper that formats the amount at the player's exchange rate.
 */
using System.Collections.Generic;
using UnityEngine;
using GartaZa;

public class SaveingPotClass
{
    public int tableId;
    public int id;
    public string amountStr;
    public float amount;
    public long makeupTime;
    public int videoCount;
    public int inlineInitNum;//每天最大次数
    public int inlineNum;//今日已处理数量
    public string orderID;
    public SaveingPotTaskStatus status;
    public long order_time;

    public int WatchVideoSpeedNum;//观看视频加速
    public int loginSpeedNum;//每天登录加速
    public int activeMinute;//游戏分钟
    public int activeSpeedNum;//游戏分钟加速
    public float H5Time;//H5界面时间
    public long clear_time = 0;
    public long start_time = 0;
    public bool needShowAni = true;
    public bool auto_show = false;
    public List<SaveingPotRdData> rdData;
    public SaveingPotRdData lastRdData;
    public float cash_number = 0;
    public void SetStatus(SaveingPotTaskStatus _status) 
    {
        this.status = _status;
    }

    public string GetAmountStr() 
    {
        // Converts with the exchange-rate multiplier before formatting. Amount 4.99 with Multi 2
        // gives "9.98", with separators and decimals taken from the current culture.
        float cach_number = amount * GameHelper.GetExchangeRateVo().Multi;
        return string.Format("{0:N}", cach_number);
    }


}

public class SaveingPotRdData
{
    public int coupon_mount;
    public string code;
    public bool isClaimed;
}

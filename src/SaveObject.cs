using Newtonsoft.Json;
using GartaZa;
using UnityEngine;

public enum VipDay
{
    /// <summary>
    /// Each value is a day count; for example, (int)VipDay.Month is 30.
    /// </summary>
    Week = 7,
    Month = 30,
    Year = 365
}

public enum Subscription
{
    /// <summary>
    /// Values start at 1, so 0 matches no Subscription member.
    /// </summary>
    VipLevel = 1,//vip等级
    SLVLevel = 2, //SVIP等級
    DoubleChestReward= 3, //宝箱（真钱veiup）~X2
    FreeDownImage = 4, //知否图免费下载
    DoubleLevelReward = 5, //關卡獎勵（真钱veiup）~X2
    RemoveInterstitialAd= 6, //取消插屏广告
    UnlockSecret = 7, //解锁秘密（开通会员解锁秘密）
    UnlockLive = 8, //解锁直播（开通会员解锁直播）
    UnlockAssitant = 9, //解锁助手（开通会员解锁助手）
}

/*
 * Collects key strings as constants so that every read and write of a value names it the same way.
 * In DataKeys each value is the identifier's own text, so the constant and that literal text
 * address the same entry. DataMsg puts Preferences_ before its values, which keeps them apart from
 * DataKeys entries with similar names. If a value's text changes, anything stored under the old
 * text is no longer found through the constant.
 */
using UnityEngine;

/// <summary>
/// Two constants with the same value would address the same entry, so a new key needs text that is
/// not already used in either class here.
/// </summary>
public static class DataKeys
{
    public const string UserID = "UserID";
    public const string FirstLogin = "FirstLogin";
    public const string coin = "coin";
    public const string ticket = "ticket";
    public const string maxCoin = "maxCoin";
    public const string nextOpenWheelStampTime = "nextOpenWheelStampTime";
    public const string thisDayWatchSlyderVideoNum = "thisDayWatchSlyderVideoNum";
    public const string playerName = "playerName";
    public const string playerAvatarId = "playerAvatarId";
    public const string signState = "signState";
    public const string gameOfCount = "gameOfCount";
    public const string gameLevel = "gameLevel";

    public const string exchangeAccount = "exchangeAccount";
    public const string exchangeName = "exchangeName";
    public const string isShowRewardFly101 = "isShowRewardFly101";
    public const string isShowRewardFly102 = "isShowRewardFly102";
    /// <summary>
    /// playReawrd111 is spelled this way in both the identifier and the value, and DataMsg repeats
    /// it, so lookups must use the spelling exactly as written.
    /// </summary>
    public const string playReawrd111 = "playReawrd111";
    public const string isShowRewardFly111 = "isShowRewardFly111";

    public const string isShowOpenReward = "isShowOpenReward";
    public const string isLastH5Tab = "isLastH5Tab";
    public const string adChFlyShowTime = "adChFlyShowTime";
    public const string h5StayTime = "h5StayTime";
    public const string videoWatchCount = "videoWatchCount";
    public const string makeupTaskHistory = "makeupTaskHistory";
    public const string makeupTaskH5Time = "makeupTaskH5Time";
    public const string gameStartCount = "gameStartCount";
    public const string loginGameTodayTimes = "loginGameTodayTimes";

    public const string date = "date";
    public const string ch_level = "ch_level";

    public const string SaveObject = "SaveObject";
    public const string LevelData = "LevelData";

    /// <summary>
    /// 广告观看次数
    /// </summary>
    public const string AdWatchCount = "AdWatchCount";

    public const string AvailableDiceRolls = "AvailableDiceRolls";

    public const string propBackNum = "propBackNum";
    public const string propRefreshNum = "propRefreshNum";
    public const string propRemoveNum = "propRemoveNum";
    public const string resurrectionState = "resurrectionState";
    public const string gameExperience = "gameExperience";
    public const string getFirstReaward = "getFirstReaward";
    public const string noviceGuide = "noviceGuide";
    public const string gameTime = "gameTime";
    public const string gameDay = "gameDay";

    /// <summary>
    /// The Secret keys, like the Live, Chat and Vip keys below, form families that share a prefix.
    /// Each is still a separate entry, so setting or clearing one leaves the others unchanged.
    /// </summary>
    public const string SecretUnlockList = "SecretUnlockList";
    public const string SecretUnlockCd = "SecretUnlockCd";
    public const string SecretUnlockADs = "SecretUnlockADs";
    public const string IsUnlockSecret = "IsUnlockSecret";
    
    public const string VipLevel = "VipLevel";
    public const string VipExpirationTime = "VipExpirationTime";
    
    public const string LiveDataList = "LiveDataList";
    public const string IsUnlockLive = "IsUnlockLive";
    public const string ApplePayTransactionID = "ApplePayTransactionID";
    public const string LiveDataDic = "LiveDataDic";
    
    /// <summary>
    /// LevelUnlockList and the five suffixed variants from LevelUnlockListFree onward are six
    /// distinct strings, so each one addresses its own entry.
    /// </summary>
    public const string LevelUnlockList = "LevelUnlockList";
    
    public const string IsUnlockChat = "IsUnlockChat";
    
    public const string ChatData = "ChatData";
    
    public const string ChatNumber = "ChatNumber";
    
    public const string ChatRecoverDays = "ChatRecoverDays";
    
    public const string ChatFreeNumber = "ChatFreeNumber";
    
    /// <summary>
    /// curResVersion begins in lower case while nearby keys begin in upper case. Strings compare by
    /// case, so it must be used exactly as written.
    /// </summary>
    public const string curResVersion = "curResVersion";
    public const string LevelUnlockListFree = "LevelUnlockListFree";
    public const string LevelUnlockListAD = "LevelUnlockListAD";
    public const string LevelUnlockListSpecial = "LevelUnlockListSpecial";
    public const string LevelUnlockListVIP = "LevelUnlockListVIP";
    public const string LevelUnlockListNew = "LevelUnlockListNew";
    /// <summary>
    /// 是否是连续撤销  
    /// </summary>
    public const string clearAllOrder = "clearAllOrder";
    
    public const string ArrowResultLevel = "ArrowResultLevel";
    public const string ArrowDarkTheme = "ArrowDarkTheme";
    public const string ArrowTheme = "ArrowTheme";
    
    public const string ExchangeModeToggle = "ExchangeModeToggle";
    public const string ExchangeProcessMode = "ExchangeProcessMode";
    public const string CHProcessMode = "CHProcessMode";
    
    public const string NewWatchCd = "NewWatchCd";
    
    /// <summary>
    /// All eight Petty keys share the Petty prefix but are independent entries, so one can be
    /// written without writing the rest.
    /// </summary>
    public const string PettyState = "PettyState";
    public const string PettyAccount = "PettyAccount";
    public const string PettyFirstName = "PettyFirstName";
    public const string PettyLastName = "PettyLastName";
    public const string PettyOrderID = "PettyOrderID";
    public const string PettyDateTime = "PettyDateTime";
    public const string PettyAmount = "PettyAmount";
    public const string PettyDataLimit = "PettyDataLimit";
}

/// <summary>
/// Every DataMsg value begins with Preferences_. For example, DataMsg.playerName and
/// DataKeys.playerName are different strings and never address the same entry. currency101 and
/// currency102 have no DataKeys counterpart.
/// </summary>
public static class DataMsg
{
    public const string currency101 = "Preferences_currency101";
    public const string currency102 = "Preferences_currency102";
    public const string playerName = "Preferences_playerName";
    public const string playerAvatarId = "Preferences_playerAvatarId";
    public const string isShowRewardFly101 = "Preferences_isShowRewardFly101";
    public const string playReawrd111 = "Preferences_playReawrd111";
    public const string isShowRewardFly111 = "Preferences_isShowRewardFly111";
}

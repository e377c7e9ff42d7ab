/*
 * Holds the persisted player state as static DataStorage fields, each bound to a string key and a
 * default value, and loads that state from JSON at startup. InitPreferences registers the cloud
 * save callback and wipes stored data when the login reports a new player or a different uid. It
 * then imports the server JSON. Fields built through BindDataStorage get a change callback that,
 * when given a message key, broadcasts old and new values. Fields built directly with new pass no
 * callback and never broadcast.
 */
using System.Collections.Generic;
using GartaZa;
using PrivoVel.Common.Base;
using PrivoVel.DataStorage;
using PrivoVel.NetKit;

public static class DataMgr
{
    /// <summary>
    /// long_name and short_name are plain statics with no storage binding, so they are neither
    /// saved nor imported.
    /// </summary>
    public static string long_name;

    public static string short_name;
    
    /// <summary>
    /// It reads NewPlayer, Uid and PlayDataVer from the LoginKit's LoginModel, so that model has to
    /// be populated before this call.
    /// </summary>
    public static void InitPreferences(string jsonStr)
    {
        //数据【序列化】的时候需要，应该只有「启动时」需要注册。
        SingletonMonoBehaviour<DataManager>.Instance.AddSaveCallback(CloudDataSaver.UpdateData);
        LoginModel loginModel = SingletonMonoBehaviour<LoginKit>.Instance.LoginModel;
        
        // 检查是否切换账号
        if (loginModel.NewPlayer || loginModel.Uid != UserID.Value)
        {
            // A stored UserID that differs from the login uid means the local data belongs to
            // another account. On a fresh install UserID still holds its default of -1, so any
            // login uid other than -1 fails the comparison and the wipe runs. UserID is then set
            // to the new uid after the clear.
            SingletonMonoBehaviour<DataManager>.Instance.ClearAllData();
            UserID.Value = loginModel.Uid;

            GameHelper.InitNewWatchCDList(true);
        }
        
        // This call runs on every start. After an account switch it follows the true call above,
        // so the list is initialised twice in that case. The JSON import comes last, after any
        // wipe, so the imported data lands on cleared storage for a new account.
        GameHelper.InitNewWatchCDList(false);


        //获取DataManager并导入JSON数据
        SingletonMonoBehaviour<DataManager>.Instance.ImportFromJson(jsonStr, loginModel.PlayDataVer);
    }

    /// <summary>
    /// Calls the DataStorage constructor as (key, default, change callback, true). The callback
    /// returns before dispatching when messageKey is null or whitespace, so keys such as "UserID"
    /// change silently. Otherwise each change sends a ChangeValue&lt;T&gt; holding the old and new
    /// values to PreferencesDispatcher&lt;T&gt; under messageKey. It then sends a null-payload
    /// notice on DataDispatcher under the same key, so listeners can subscribe with or without
    /// knowing T.
    /// </summary>
    private static DataStorage<T> BindDataStorage<T>(string key, string messageKey = null, T @default = default)
    {
        return new DataStorage<T>(key, @default, (oldValue, newValue) =>
        {
            var val = new ChangeValue<T> { oldValue = oldValue, newValue = newValue };
            if (messageKey.IsNullOrWhiteSpace()) return;
            PreferencesDispatcher<T>.Instance.Dispatch(messageKey, val);
            DataDispatcher.Instance.Dispatch(messageKey, null);
        }, true);
    }

    
    /// <summary>
    /// FirstLogin is built directly with default true and a null callback, so its changes are never
    /// broadcast.
    /// </summary>
    public static DataStorage<bool> FirstLogin = new("FirstLogin", true, null, true);
    /// <summary>
    /// The default of -1 means an unset UserID differs from any login uid other than -1 when
    /// InitPreferences compares them.
    /// </summary>
    public static DataStorage<long> UserID = BindDataStorage("UserID", null, -1L);
    public static DataStorage<long> NextOpenWheelStampTime = BindDataStorage<long>("nextOpenWheelStampTime"); //幸运转盘下一次开启时间戳
    public static DataStorage<int> ThisDayWatchSlyderVideoNum = BindDataStorage<int>("thisDayWatchSlyderVideoNum"); //今天看过的滑动视频数量
    
    /// <summary>
    /// Coin and Ticket broadcast on "Preferences_currency101" and "Preferences_currency102". Ticket
    /// is decimal, so fractional balances stay exact in base 10, while Coin holds whole numbers
    /// only.
    /// </summary>
    public static DataStorage<int> Coin = BindDataStorage<int>("coin", "Preferences_currency101");
    public static DataStorage<decimal> Ticket = BindDataStorage<decimal>("ticket", "Preferences_currency102");
    /// <summary>
    /// MaxCurrency101 has no message key, so updating it notifies no listener. Its default is 0.
    /// </summary>
    public static DataStorage<int> MaxCurrency101 = BindDataStorage<int>("maxCoin");

    public static DataStorage<string> PlayerName = BindDataStorage<string>("playerName", "Preferences_playerName");
    public static DataStorage<int> PlayerAvatarId = BindDataStorage<int>("playerAvatarId", "Preferences_playerAvatarId");

    public static DataStorage<int> GameOfCount = BindDataStorage<int>("gameOfCount");
    /// <summary>
    /// GameLevel starts at 1 rather than the int default of 0.
    /// </summary>
    public static DataStorage<int> GameLevel = BindDataStorage("gameLevel", null, 1);

    public static DataStorage<string> ExchangeAccount = BindDataStorage<string>("exchangeAccount"); //提币账号
    public static DataStorage<string> ExchangeName = BindDataStorage<string>("exchangeName"); //提币名称

    public static DataStorage<bool> IsShowRewardFly101 = BindDataStorage<bool>("isShowRewardFly101", "Preferences_isShowRewardFly101");
    public static DataStorage<bool> IsShowRewardFly102 = BindDataStorage<bool>("isShowRewardFly102");
    
    public static DataStorage<decimal> PlayReawrd111 = BindDataStorage<decimal>("playReawrd111", "Preferences_playReawrd111");
    public static DataStorage<bool> IsShowRewardFly111 = BindDataStorage<bool>("isShowRewardFly111", "Preferences_isShowRewardFly111");

    public static DataStorage<bool> IsShowOpenReward =  BindDataStorage<bool>("isShowOpenReward");
    public static DataStorage<bool> IsLastH5Tab = BindDataStorage<bool>("isLastH5Tab");
    public static DataStorage<long> AdChFlyShowTime = BindDataStorage<long>("adChFlyShowTime");//出现广告赚钱的时间
    public static DataStorage<int> H5StayTime = BindDataStorage<int>("h5StayTime");
    public static DataStorage<int> VideoWatchCount = BindDataStorage<int>("videoWatchCount");
    public static DataStorage<decimal> MakeupTaskH5Time = BindDataStorage<decimal>("makeupTaskH5Time");
    public static DataStorage<int> GameStartCount = BindDataStorage<int>("gameStartCount");
    public static DataStorage<int> LoginGameTodayTimes = BindDataStorage<int>("loginGameTodayTimes");
    public static DataStorage<string> Date = BindDataStorage<string>("date"); //保存当前日期
    public static DataStorage<int> ChLevel = BindDataStorage<int>("ch_level");
    /// <summary>
    /// LevelData is built directly with a null default, no callback and false as the last
    /// constructor flag, unlike the true that BindDataStorage always passes. curResVersion,
    /// ChatData, SecretUnlockCd and NewWatchCd also pass false.
    /// </summary>
    public static DataStorage<string> LevelData =new DataStorage<string>("LevelData", null, null, false);  
    public static DataStorage<int> AdWatchCount = BindDataStorage<int>("AdWatchCount",null,0);  
    public static DataStorage<int> AvailableDiceRolls = BindDataStorage<int>("AvailableDiceRolls");  
    public static DataStorage<int> PropBackNum = BindDataStorage<int>("propBackNum");  
    public static DataStorage<int> PropRefreshNum = BindDataStorage<int>("propRefreshNum");  
    public static DataStorage<int> PropRemoveNum = BindDataStorage<int>("propRemoveNum");  
    /// <summary>
    /// ResurrectionState starts at 3 instead of 0.
    /// </summary>
    public static DataStorage<int> ResurrectionState = BindDataStorage<int>("resurrectionState",null,3);  
    
    public static DataStorage<int> GameExperience = BindDataStorage<int>("gameExperience");
    
    public static DataStorage<bool> GetFirstReaward = BindDataStorage<bool>("getFirstReaward");
    public static DataStorage<bool> NoviceGuide = BindDataStorage<bool>("noviceGuide");
    public static DataStorage<int> GameTime = BindDataStorage<int>("gameTime");
    public static DataStorage<int> GameDay = BindDataStorage<int>("gameDay");
    /// <summary>
    /// IsUnlockSecret, VipLevel, IsUnlockLive, IsUnlockChat and ChatRecoverDays default to -1,
    /// while other int storages default to 0. This lets a stored 0 be told apart from the initial
    /// value.
    /// </summary>
    public static DataStorage<int> IsUnlockSecret = BindDataStorage<int>("IsUnlockSecret",null,-1);
    public static DataStorage<int> VipLevel = BindDataStorage<int>("VipLevel",null,-1);
    public static DataStorage<long> VipExpirationTime = BindDataStorage<long>("VipExpirationTime");
    
    public static DataStorage<int> IsUnlockLive = BindDataStorage<int>("IsUnlockLive",null,-1);
    public static DataStorage<string> curResVersion = new DataStorage<string>("curResVersion", null, null, false);
    public static DataStorage<bool> clearAllOrder = BindDataStorage<bool>("clearAllOrder");
    public static DataStorage<int> ArrowResultLevel = BindDataStorage<int>("ArrowResultLevel",null,1); //连续点击了箭头次数，[1-5]
    public static DataStorage<int> ArrowDarkTheme = BindDataStorage<int>("ArrowDarkTheme",null,1);
    public static DataStorage<int> ArrowTheme = BindDataStorage<int>("ArrowTheme");

    public static DataStorage<int> ExchangeModeToggle = BindDataStorage<int>("ExchangeModeToggle",null,1); 
    public static DataStorage<int> ExchangeProcessMode = BindDataStorage<int>("ExchangeProcessMode",null,1); //钱包 提币流程模式 1模式1，2模式2 3模式3
    public static DataStorage<int> CHProcessMode = BindDataStorage<int>("CHProcessMode",null,1); //钱包-红包 提币流程模式 1原来 2点击试试手气直接提币
    
    public static DataStorage<int> PettyState = BindDataStorage<int>("PettyState");  
    
    /// <summary>
    /// The Petty string fields start as empty strings, while other BindDataStorage&lt;string&gt;
    /// fields such as PlayerName start as null.
    /// </summary>
    public static DataStorage<string> PettyAccount = BindDataStorage<string>("PettyAccount",null,"");  
    
    public static DataStorage<string> PettyFirstName = BindDataStorage<string>("PettyFirstName",null,"");  
    public static DataStorage<string> PettyLastName = BindDataStorage<string>("PettyLastName",null,"");  
    
    public static DataStorage<string> PettyOrderID = BindDataStorage<string>("PettyOrderID",null,"");  
    
    public static DataStorage<string> PettyDateTime = BindDataStorage<string>("PettyDateTime",null,"");  

    public static DataStorage<int> PettyAmount = BindDataStorage<int>("PettyAmount");

    public static DataStorage<int> PettyDataLimit = BindDataStorage<int>("PettyDataLimit");
    public static DataStorage<List<long>> SignState = BindDataStorage("signState", null, new List<long>());
    public static DataStorage<List<MakeupTaskData>> MakeupTaskHistory = BindDataStorage("makeupTaskHistory", null, new List<MakeupTaskData>());
    public static DataStorage<Saveobject> SaveObject = BindDataStorage("SaveObject", null, new Saveobject());
    
    public static DataStorage<List<int>> SecretUnlockList = BindDataStorage("SecretUnlockList", null, new List<int>());
    /// <summary>
    /// SecretUnlockCd and SecretUnlockADs have the same shape and differ only in the last
    /// constructor flag.
    /// </summary>
    public static DataStorage<Dictionary<int, int>> SecretUnlockCd = new("SecretUnlockCd", new Dictionary<int, int>(), null, false);
    public static DataStorage<Dictionary<int, int>> SecretUnlockADs = new("SecretUnlockADs", new Dictionary<int, int>(), null, true);

    public static DataStorage<List<LiveData>> LiveDataList = new("LiveDataList", new List<LiveData>(), null, true); //解锁情况
    public static DataStorage<List<string>> ApplePayTransactionID = BindDataStorage<List<string>>("ApplePayTransactionID", null, new List<string>());

    public static DataStorage<Dictionary<int, LiveData>> LiveDataDic = new("LiveDataDic", new Dictionary<int, LiveData>(), null, true);

    public static DataStorage<List<int>> LevelUnlockList = new("LevelUnlockList", new List<int>(), null, true);
    
    public static DataStorage<int> IsUnlockChat = BindDataStorage<int>("IsUnlockChat",null,-1); 

    public static DataStorage<List<ChatItem>> ChatData =new DataStorage<List<ChatItem>>("ChatData", null, null, false); 


    public static DataStorage<int> ChatNumber = BindDataStorage<int>("ChatNumber"); 
    public static DataStorage<int> ChatFreeNumber = BindDataStorage<int>("ChatFreeNumber"); 
    public static DataStorage<int> ChatRecoverDays = BindDataStorage<int>("ChatRecoverDays",null,-1); 

    /// <summary>
    /// The stored keys "LevelUnlockListFree", "LevelUnlockListAD", "LevelUnlockListSpecial" and
    /// "LevelUnlockListVIP" differ from the field names, so search by the key string when tracing
    /// saved data.
    /// </summary>
    public static DataStorage<int> LevelUnlockFree = new("LevelUnlockListFree", -1, null, true);
    public static DataStorage<int> LevelUnlockAD = new("LevelUnlockListAD", -1, null, true);
    public static DataStorage<int> LevelUnlockSpecial = new("LevelUnlockListSpecial", -1, null, true);
    public static DataStorage<int> LevelUnlockVIP = new("LevelUnlockListVIP", -1, null, true);
    public static DataStorage<List<Levelunlock>> LevelUnlockListNew = new("LevelUnlockListNew", new List<Levelunlock>(), null, true);


    public static DataStorage<List<int>> NewWatchCd = new("NewWatchCd", new List<int>(), null, false);
   
}

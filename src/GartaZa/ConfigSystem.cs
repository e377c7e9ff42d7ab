/*
 * Loads the game's remote configuration once player data has arrived, then derives runtime state
 * from it. A GetConfig message starts ConfigLoader with the login model's settings and CDN
 * address. Keys the loader leaves unmarked go to ParseGameConfig, which fills the name and amount
 * lists and the level boards, then splits the GameUrls table into the static URL lists. A
 * successful load runs ReloadConfig, which sets the resource base URLs and dispatches the messages
 * that continue startup. The static getters read typed tables and switch to the organic variants
 * when IsOrganic holds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.Common.Helper;
using PrivoVel.ConfigLoader;
using PrivoVel.NetKit;
using Newtonsoft.Json;

namespace GartaZa
{
    /// <summary>
    /// 配置相关
    /// </summary>
    public class ConfigSystem : BaseSystem
    {
        /// <summary>
        /// Rebuilt by SetGameUrlConfig from the GameUrls rows whose webType is 2 and whose isMagic
        /// matches the gift switch. Because it is static, every reader sees the latest rebuild.
        /// </summary>
        public static List<GameUrls> light_weblist = new List<GameUrls>();//官方,强匹配
        public static List<GameUrls> dark_weblist = new List<GameUrls>();//富二代，弱匹配
        /// <summary>
        /// Pipe-separated wvthrough values, one for each distinct wvType among the dark_weblist
        /// rows; it is empty when there are no such rows.
        /// </summary>
        public static string web_through_str;
        static List<GameUrls> data_new;
        public ConfigSystem(bool isAutoInit = true)
        {
            if (isAutoInit) Init();
        }

        public sealed override void Init()
        {
            base.Init();
            AddListener();
        }

        private void AddListener()
        {
            NetworkDispatcher.Instance.AddListener(NetworkMsg.GetConfig, OnGetConfig);
        }

        private void RemoveListener()
        {
            NetworkDispatcher.Instance.RemoveListener(NetworkMsg.GetConfig, OnGetConfig);
        }

        /// <summary>
        /// Runs when PlayDataSystem dispatches GetConfig. Only the Successful completion state
        /// moves startup on; other states are just logged.
        /// </summary>
        private void OnGetConfig(object obj)
        {
            TrackKit.TrackLoginFunnel(LoginFunnelEventType.LoadBegin,"");
            LoginModel loginModel = LoginKit.Instance.LoginModel;
            // 初始化配置加载器
            ConfigLoader.Instance.Init(new ConfigInitOptions
            {
                Setting = loginModel.Setting,
                CdnUrl = loginModel.CdnURL,
                OnComplete = (state) =>
                {
                    Debug.Log($"配置加载状态{state}");
                    if (state == ConfigLoaderState.Successful)
                    {
                        ReloadConfig();
                    }
                },
                OnError = (errorName, message) => { Debug.LogError($"配置解析错误 {errorName }  错误信息：{message}"); },
                // Config key 不是 "StatConf" 的情况下的解析方式
                OnHandleUnmarkedConfig = ParseGameConfig,
            });
        }

        private void ReloadConfig()
        {
            // Trimming the trailing slash keeps the joined base URLs from doubling it: a CDN of
            // 'x/' with version 'v3' gives 'x/v3/'.
            string cdn_url = LoginKit.Instance.LoginModel.CdnURL.TrimEnd('/');
            TrackKit.TrackLoginFunnel(LoginFunnelEventType.LoadFinish,"");
            TextureHelper.imgUrl = $"{cdn_url}/{GetConfigResVersion()}/";//图片壁纸基础url
            LiveVideoManager.videoBaseUrl = $"{cdn_url}/{GetConfigResVersion()}/";//视频资源基础url
            // The exchange values are copied from the common config only while the stored process
            // mode is negative, so values already stored are kept.
            if(DataMgr.ExchangeProcessMode.Value < 0)
            {
                DataMgr.ExchangeModeToggle.Value = GetCommonConf().ExchangeModeToggle;
                DataMgr.ExchangeProcessMode.Value = GetCommonConf().ExchangeProcessMode;
                DataMgr.CHProcessMode.Value = GetCommonConf().CHProcessMode;
            }
            // These run after the URLs are set, so listeners of LoginInit and Game_StartBefore
            // start with the config loaded.
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.NetLoadingUI_Close);
            AppDispatcher.Instance.Dispatch(AppMsg.LoginInit);
            CtrlDispatcher.Instance.Dispatch(CtrlMsg.Game_StartBefore);
            SaveingPotHelper.ResetHistory();
        }

        private void ParseGameConfig()
        {

            ParseNameConfig();
            // 创建 GameConfigModel 实例
            var gameConfigModel = new GameConfigModel();

            // 获取所有的 JSON key
            var jsonKeys = ConfigLoader.Instance.GetJsonKeys();

            // 遍历所有 GameBoard 开头的配置
            foreach (var key in jsonKeys)
            {
                if (key.StartsWith("GameBoard"))
                {
                    // 提取关卡ID（如果有的话，如 GameBoard_2）
                    int level = 1;
                    // The level comes from the text after the first underscore: 'GameBoard_2'
                    // gives 2, while 'GameBoard' or a non-numeric suffix keeps the default of 1.
                    var parts = key.Split('_');
                    if (parts.Length > 1 && int.TryParse(parts[1], out int parsedLevel))
                    {
                        level = parsedLevel;
                    }

                    if (ConfigLoader.Instance.TryGetJsonValue(key, out object value))
                    {
                        try
                        {
                            var gameBoardList = value.As<List<GameBoard>>();
                            if (gameBoardList != null)
                            {
                                // A later key that maps to the same level replaces the earlier
                                // list.
                                gameConfigModel.game_conf[level] = gameBoardList;
                            }
                            else
                            {
                                Log.ConfigLoader.Warning($"GameBoard 配置 {key} 反序列化为空");
                            }
                        }
                        catch (Exception ex)
                        {
                            // A bad board is logged and skipped, so the remaining keys still load.
                            Log.ConfigLoader.Error($"GameBoard 配置 {key} 反序列化失败: {ex.Message}");
                        }
                    }
                }
            }

            ConfigLoader.Instance.AddConfig(gameConfigModel);
            SetGameUrlConfig();
        }

    /// <summary>
    /// Only the first row of each table is read. Its user_name and amount strings are split on
    /// commas into parallel lists, so 'a,b' gives two entries. An empty table leaves the existing
    /// lists untouched.
    /// </summary>
    private void ParseNameConfig()
    {
        var model = GetConfig<exBrPool>();
        if (model != null && model.Count > 0)
        {
            exBrPoolModel.config_name_list = model[0].user_name.Split(",").ToList();
            exBrPoolModel.config_money_list = model[0].amount.Split(",").ToList();
        }
        var model2 = GetConfig<exBrPool_2>();
        if (model2 != null && model2.Count > 0)
        {
            exBrPoolModel2.config_name_list = model2[0].user_name.Split(",").ToList();
            exBrPoolModel2.config_money_list = model2[0].amount.Split(",").ToList();
        }
        var model3 = GetConfig<LevelAttempts>();
        if (model3 != null && model3.Count > 0)
        {
            LevelAttemptsModel.config_name_list = model3[0].user_name.Split(",").ToList();
            LevelAttemptsModel.config_money_list = model3[0].amount.Split(",").ToList();
        }
    }

    //分离官方，富二代链接
    public static void SetGameUrlConfig()
    {
        // Everything is reset first, so repeated calls rebuild the lists rather than append to
        // them.
        light_weblist.Clear();
        dark_weblist.Clear();
        web_through_str = "";
        data_new = ConfigSystem.GetConfig<GameUrls>();
        List<int> tableList = new List<int>();
        for (int i = 0; i < data_new.Count; i++)
        {
            // A webType 2 row joins light_weblist only when isMagic is 1 with the gift switch on,
            // or 0 with it off. Any other combination is dropped.
            if (data_new[i].webType == 2)
            {
                //混淆类型
                if(GameHelper.IsGiftSwitch() && data_new[i].isMagic == 1)
                {
                    light_weblist.Add(data_new[i]);
                }
                else if(!GameHelper.IsGiftSwitch() && data_new[i].isMagic == 0)
                {
                    light_weblist.Add(data_new[i]);
                }
            }
            else
            {
                dark_weblist.Add(data_new[i]);
                // tableList tracks the wvTypes already seen, so only the first row of each type
                // contributes. Rows of types 1, 1 and 3 with wvthrough 5, 7 and 9 give '5|9' once
                // the trailing pipe is cut.
                if (!tableList.Contains(data_new[i].wvType))
                {
                    web_through_str += data_new[i].wvthrough.ToString();
                    web_through_str += "|";
                    tableList.Add(data_new[i].wvType);
                }
            }
        }
        //切割掉最后一位
        if (web_through_str.Length > 0)
            web_through_str = web_through_str.Remove((web_through_str.Length - 1));
        UnityEngine.Debug.Log("light_weblist-----" + light_weblist.Count.ToString());
        UnityEngine.Debug.Log("dark_weblist-----" + dark_weblist.Count.ToString());
        UnityEngine.Debug.Log("////////////////////////");
    }
    #region 配置相关
    /// <summary>
    /// 获取通用配置
    /// </summary>
    public static CommonModel GetCommonConf()
    {
        var model = ConfigLoader.Instance.GetConfig<CommonModel>();
        return model;
    }
    /// <summary>
    ///   泛型方法，根据配置类型返回泛型配置
    /// </summary>
    public static List<T> GetConfig<T>() where T : class
    {
        // Returns an empty list when the loader has no table of that type, so callers can iterate
        // without a null check.
        var model = ConfigLoader.Instance.GetConfig<List<T>>() ?? new List<T>();
        return model;
    }

    //是否修改为自然流量量
    public static bool IsOrganic()
    {
        // True only when the gift switch is on, attribution is exactly 'organic' and the common
        // config's non field equals 1.
        bool flow_type = false;
        if (GameHelper.IsGiftSwitch() && SuperApplication.Instance.attribution == "organic")
            flow_type = GetCommonConf().non == 1;
        return flow_type;
    }
    
    /// <summary>
    /// When IsOrganic holds and a TOrganic table exists, its rows are converted to T by a JSON
    /// round trip, so fields match by serialized name. Otherwise the regular T table is returned.
    /// </summary>
    private static List<T> GetConfigWithOrganicFallback<T, TOrganic>() where T : class
    {
        if (IsOrganic())
        {
            var organicConfig = ConfigLoader.Instance.GetConfig<List<TOrganic>>();
            if (organicConfig != null)
            {
                var resultJson = JsonConvert.SerializeObject(organicConfig);
                return JsonConvert.DeserializeObject<List<T>>(resultJson);
            }
        }

        return GetConfig<T>();
    }

    //获取幻境的配置资源版本
    public static string GetConfigResVersion()
    {
        // Organic users load resources under ResVersion1 and everyone else under ResVersion.
        // ReloadConfig builds the image and video base URLs from this value.
        if (!IsOrganic())
        {
            return GetCommonConf().ResVersion;
        }
        else
        {
            return GetCommonConf().ResVersion1;
        }
    }

    //获取幻境直播(这里已经替换成用户类型的直播了)
    public static List<Live> GetLiveConfig()
    {
        return GetConfigWithOrganicFallback<Live, Live_A>();
    }
    //获取幻境密语图
    public static List<SecretAlbums> GetSecretAlbumsConfig()
    {
        return GetConfigWithOrganicFallback<SecretAlbums, SecretAlbums_A>();
    }
    //获取幻境写真图
    public static List<FreeImageLibrary> GetFreeImageConfig()
    {
        return GetConfigWithOrganicFallback<FreeImageLibrary, FreeImageLibrary_A>();
    }
    //获取幻境广告图
    public static List<ADImageLibrary> GetADImageConfig()
    {
        return GetConfigWithOrganicFallback<ADImageLibrary, ADImageLibrary_A>();
    }
    //获取幻境限定图
    public static List<SpecialImageLibrary> GetSpecialImageConfig()
    {
        return GetConfigWithOrganicFallback<SpecialImageLibrary, SpecialImageLibrary_A>();
    }
    //获取幻境VIP图
    public static List<VIPImageLibrary> GetVIPImageConfig()
    {
        return GetConfigWithOrganicFallback<VIPImageLibrary, VIPImageLibrary_A>();
    }

    //获取幻境幕后
    public static List<LevelUnlock> GetLevelUnlockConfig()
    {
        return GetConfigWithOrganicFallback<LevelUnlock, LevelUnlock_A>();
    }
    #endregion
    public override void Dispose()
    {
        base.Dispose();
        RemoveListener();
    }
}
}

/*
 * Unity component whose public methods mostly forward one call to the TCJPLYRM1xJTSDKManager
 * singleton and log what comes back through Debug. Start runs Init, which registers an ios param
 * callback and then initializes the manager, and schedules the splash five seconds later. The
 * Check methods tint a passed Image green when the queried feature is ready. GetWithDrawConfigs
 * stores the first config's scene id in withDrawSceneId, which CreateWithDrawOrder later sends
 * along with fixed test account details.
 */
using System.Collections.Generic;
using UnityEngine;
using TCJPLYRM1xJTSDK;
using UnityEngine.UI;
using System;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class TCJPLYRM1xJTSDKDemo : MonoBehaviour
{
    int payIndex = 0;

    public void ShowReward()
    {
        // The first callback receives the reward result and the second runs on close; both only
        // log here.
        TCJPLYRM1xJTSDKManager.Instance.ShowRewardVideo("TAG", (result) =>
        {
            Debug.LogError(string.Format("reward result = {0}", result));

        }, () =>
        {
            Debug.LogError("reward close!!!");
        });
    }

    public void ShowInter()
    {
        TCJPLYRM1xJTSDKManager.Instance.ShowInter("TAG", () =>
        {
            Debug.LogError("inter hide");
        });
    }

    public void ShowAdmobInter()
    {
        TCJPLYRM1xJTSDKManager.Instance.ShowAdmobInter("TAG", () =>
        {
            Debug.LogError("inter hide");
        });
    }

    /// <summary>
    /// Called by name from Start through Invoke, so renaming this method breaks that delayed call
    /// without any compile error.
    /// </summary>
    public void ShowSplash()
    {
        TCJPLYRM1xJTSDKManager.Instance.ShowSplash(null);
    }

    public void CheckReward(Image btnImg)
    {
        var result = TCJPLYRM1xJTSDKManager.Instance.IsVideoReady();
        // True shows green and false shows white, so the button colour mirrors the last check
        // until it is run again.
        btnImg.color = result ? Color.green : Color.white;
        Debug.Log(string.Format("Reward : {0}", result));
    }

    public void CheckInter(Image btnImg)
    {
        var result = TCJPLYRM1xJTSDKManager.Instance.IsInterReady();
        btnImg.color = result ? Color.green : Color.white;
        Debug.Log(string.Format("Inter : {0}", result));
    }

    public void CheckSplash(Image btnImg)
    {
        var result = TCJPLYRM1xJTSDKManager.Instance.IsSplashReady();
        btnImg.color = result ? Color.green : Color.white;
        Debug.Log(string.Format("Splash : {0}", result));
    }

    public void Track()
    {
        // Sends one event named "test" with nine fixed key/value pairs, evt1 to evt9 mapped to "1"
        // to "9".
        TCJPLYRM1xJTSDKManager.Instance.Track("test",    new Dictionary<string, string>()
{ {"evt1","1"},
    {"evt2","2"},
    {"evt3","3"},
    {"evt4","4"},
    {"evt5","5"},
    {"evt6","6"},
    {"evt7","7"},
    {"evt8","8"},
    {"evt9","9"}} );

    }

    public void GetCountryCode()
    {
        var country = TCJPLYRM1xJTSDKManager.Instance.GetCountryCode();
        Debug.Log("country : " + country);
    }

    public void ShowH5()
    {

        TCJPLYRM1xJTSDKManager.Instance.H5.ShowH5(() =>
        {
            Debug.Log("H5 close");
        }, () =>
        {
            Debug.Log("H5 show failed!");
        });
    }

    public void ShowH5WebView()
    {
        TCJPLYRM1xJTSDKManager.Instance.H5.ShowWebView(() =>
            {
                Debug.Log("H5 close");
            });
    }

    public void ShowH5(RectTransform rectTransform)
    {
        TCJPLYRM1xJTSDKManager.Instance.H5.ShowH5(rectTransform);
    }

    public void HideH5()
    {
        TCJPLYRM1xJTSDKManager.Instance.H5.HideH5();
    }

    public void CheckShowH5(Image btnImg)
    {
        var result = TCJPLYRM1xJTSDKManager.Instance.H5.IsShowH5();
        // Unlike the other Check methods, a false result shows red rather than white.
        btnImg.color = result ? Color.green : Color.red;
        Debug.Log(string.Format("CheckShowH5 : {0}", result));
    }

    /// <summary>
    /// Starts at 1 and only ever grows, so the first report is always level 1.
    /// </summary>
    int _level = 1;
    /// <summary>
    /// Reports the current level before maybe raising it, so a level can be reported several times.
    /// Random.Range(0, 100) with ints yields 0 to 99, and values 0 to 49 pass the test, so each
    /// call raises the level with a chance of 50 in 100.
    /// </summary>
    public void TrackLevel()
    {
        TCJPLYRM1xJTSDKManager.Instance.TrackLevelUp(_level);

        //随机测试不是每次升级都发送事件
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            _level++;
        }
    }

    /// <summary>
    /// Stays empty until a successful GetWithDrawConfigs runs, so an order created before that
    /// sends an empty scene id.
    /// </summary>
    string withDrawSceneId = "";
    

    public void GetWithDrawConfigs()
    {
        // The callback gets a success flag and the config list as a JSON string, which is only
        // parsed when the flag is true.
        TCJPLYRM1xJTSDKManager.Instance.GetWithDrawConfigs((succ,data)=> {
            Debug.Log(string.Format("GetWithDrawConfigs result : {0}, data : {1}", succ,data));
            if (succ)
            {
                // 使用Newtonsoft.Json反序列化
                List<WithDrawConfig> configList = JsonConvert.DeserializeObject<List<WithDrawConfig>>(data);

                // 遍历列表进行操作
                var index = 0;
                foreach (var config in configList)
                {
                    Debug.Log( string.Format("index = {0}, {1}",index,config.ToString()) );

                    //测试第一个场景
                    if(index == 0)
                    {
                        // Only the entry at index 0 is kept; every later config is just logged.
                        withDrawSceneId = config.SecneId;
                    }

                    index++;
                }
            }
        });
    }

    public void CreateWithDrawOrder()
    {
        string accoutNUmber = "99999999999";
        string email = "tester@mail.example";
        string phoneCCode = "E";
        string nationalName = "testName";
        var type = PaymentTypeCode.Wise; 

        // Uses whatever scene id is stored at the time of the call; the result callback only logs
        // the success flag.
        TCJPLYRM1xJTSDKManager.Instance.CreateWithDrawOrder(withDrawSceneId, type, email, phoneCCode , nationalName, accoutNUmber , (succ)=> {
            Debug.Log(string.Format("CreateWithDrawOrder result : {0}", succ));
        });

        // Cycles payIndex through 0, 1, 2, 3: from 3 the increment gives 4, which is greater than
        // 3 and resets it to 0.
        payIndex++;
        payIndex = payIndex > 3 ? 0 : payIndex;
    }

    public void GetWithDrawOrders()
    {
        TCJPLYRM1xJTSDKManager.Instance.GetWithDrawOrders((succ, data) => {
            Debug.Log(string.Format("GetWithDrawOrders result : {0}, data : {1}", succ, data));
            if (succ)
            {
                // 使用Newtonsoft.Json反序列化
                List<WithDrawOrder> orderList = JsonConvert.DeserializeObject<List<WithDrawOrder>>(data);

                // 遍历列表进行操作
                var index = 0;
                // Orders are only logged with their position; nothing is stored.
                foreach (var order in orderList)
                {
                    Debug.Log(string.Format("index = {0}, {1}", index, order.ToString()));

         
                    index++;
                }
            }
        });
    }

    private void Start()
    {
        // Init runs first so the manager is set up before the splash is requested.
        Init();

        // Invoke finds ShowSplash by name and calls it once after 5 seconds.
        Invoke("ShowSplash", 5);
    }

    private void Update()
    {
    }

    void Init()
    {
	 	TCJPLYRM1xJTSDKManager.Instance.RegistIosParam((i) =>
        {
            Debug.Log(string.Format("ios ab param : {0}", i));
        });

        // Local function handed to Init below as its config callback; it only logs the flag and
        // config text.
        void GameConfig(bool result, string config)
        {
             Debug.Log(string.Format("************* game config result : {0}, config : {1}", result, config));
        }

        // Runs after RegistIosParam, so the ios param callback is in place before initialization
        // starts.
        TCJPLYRM1xJTSDKManager.Instance.Init(null, "app_config", GameConfig);
    }

    public static string GetSdkVersion()
    {
        // Static, so the version can be read without an instance of this component.
        return TCJPLYRM1xJTSDKManager.SdkVersion;
    }
}

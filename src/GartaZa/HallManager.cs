/*
 * Switches between the hall and the game screens in response to dispatcher messages, and raises
 * per-frame, one-second and five-second events. Init registers listeners for game start, opening
 * the game, returning to the main scene, opening a web page and the app regaining focus, then
 * creates four systems. Game start enters the hall, draws a random flag that decides both the
 * gift-card reset and whether play opens at once, and sets isGameStart, after which Update begins
 * raising events. Many branches depend on GameHelper.IsGiftSwitch(), which picks between the
 * ArrowGame UI and the Main/RainPlay UI.
 */
using PrivoVel;
using System;
using System.Linq;
using FairyGUI;
using GartaZa;
using Newtonsoft.Json;
using PrivoVel.NetKit;
using UnityEngine.Networking;
using UnityEngine;

namespace GartaZa
{
    public class HallManager : BaseUnityManager<HallManager>
    {
        /// <summary>
        /// Seconds gathered toward the next one-second tick; reset to zero, not reduced by 1, when
        /// the tick fires.
        /// </summary>
        private float _secondTime;

        /// <summary>
        /// Seconds gathered toward the next five-second tick, with the same reset rule.
        /// </summary>
        private float _secondTime1;

        private LoginModel loginModel;

        /// <summary>
        /// Gates Update; it is set in OnGameStart, so no event fires before the game has started.
        /// </summary>
        private bool isGameStart;
        public event System.Action UpdateSecondEvent;
        public event System.Action UpdateFiveSecondEvent;

        public event System.Action UpdateEvent;

        private GameDataSystem gameDataSys;

        private WindowSystem windowSys;

        private RewardSystem rewardSys;

        private ConsumeSystem consumeSys;
        
        public int openTipsTimes = 0;

        private bool isFirstEnter = true;

        public override void Init()
        {
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.AddListener(CtrlMsg.Game_Start, OnGameStart);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.OpenGame, EnterGame);
            // Returning to the main scene enters the hall with no argument, so there is no
            // gift-card reset, and then dispatches MainUI_Open again even if EnterHall opened the
            // ArrowGame UI.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.BackMainScene, (a) =>
            {
                EnterHall();
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.MainUI_Open, null);
            });
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.AddListener(CtrlMsg.open_wb,OpenWb);
            BaseDispatcher<AppDispatcher, uint, object>.Instance.AddListener(MainThreadMsg.App_Focus_True, BackToGame);

            InitSystem();
        }

        private void InitSystem()
        {
            gameDataSys = new GameDataSystem(true);
            windowSys = new WindowSystem(true);
            rewardSys = new RewardSystem(true);
            consumeSys = new ConsumeSystem(true);
        }

        /// <summary>
        /// Runs when the app regains focus. A pending payment flag is cleared before success is
        /// reported, and the day-of-month stored under "Dayreftimes" is compared with today's to
        /// decide whether to refresh the web view.
        /// </summary>
        private void BackToGame(object obj = null)
        {
            if (MaxPayManager.isPay == true)
            {
                MaxPayManager.isPay = false;
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close, null);
                MaxPayManager.Instance.PaySuccess();
            }
            //跨天回到游戏刷新H5
            var dayresftimes = PlayerPrefs.GetInt("Dayreftimes", 0);
            // The epoch converted to local time, plus GetNowTime(true) read as a count of seconds,
            // gives the current local time.
            var start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            start = start.AddSeconds(GameHelper.GetNowTime(true));
            // Only the day of the month is compared: a stored 5 and a current 5 in the following
            // month count as the same day, so no refresh happens.
            int day = start.Day;
            if (dayresftimes != day)
            {
                if (GameHelper.GetCommonModel() != null)
                {
                    DontConfuse.WebviewManager.Instance.RefreshUrl();
                }
            }
        }

        private void OnGameStart(object obj)
        {
            // roomrate is divided by 100 before being passed as the chance, so a value of 30
            // becomes 0.3.
            bool enter = CommonHelper.GetBoolByChance(ConfigSystem.GetCommonConf().roomrate / 100f);
            // The same flag goes to EnterHall as the gift-card reset argument and, below, decides
            // whether play opens immediately.
            EnterHall(enter);
            isGameStart = true;

            ApplePayData data = new ApplePayData();
            data.sku = "";
            data.amount = 0;
            data.currency = "USD";
            data.shopName = "";
            data.type = "";
            PurchasingManager.SetShopMapValue();

            // Entering play straight away needs both the gift switch and a successful chance roll;
            // below the MultiModal level EnterGame is called directly.
            if (GameHelper.IsGiftSwitch() && enter)
            {
                if (GameHelper.GetLevel() < GameHelper.GetCommonModel().MultiModal)
                {
                    EnterGame(enter);
                }
                else
                {
                    if (GameHelper.IsGiftSwitch() == false)
                    {
                        // True when the current level appears in the unlocked-level list;
                        // otherwise the unlock UI opens instead of play.
                        var unlock = DataMgr.LevelUnlockListNew.Value.Any(x => x.level_ == GameHelper.GetLevel());
                        if (unlock == false)
                        {
                            BaseDispatcher<UICtrlDispatcher,uint,object>.Instance.Dispatch(UICtrlMsg.UnlockLevelNewUI_Open, true);
                        }
                        else
                        {
                            EnterGame(enter);
                        }
                    }
                    else
                    {
                        EnterGame(enter);
                    }
                }
            }
            //流程埋点
            TrackKit.TrackLoginFunnel(LoginFunnelEventType.EnterHall, "");
            // These run whether or not play was entered; memory monitoring starts with the
            // ClearRAM config value after EnterHall has already cleaned the monitor.
            GameHelper.CheckVipExpiration();
            MemoryManager.StartMemoryMonitor(ConfigSystem.GetCommonConf().ClearRAM);
            if (GameHelper.IsGiftSwitch())
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.BroadcastUI_Open, null);
            }
        }

        /// <summary>
        /// obj is the reset flag boxed as a bool: null means false, and any other non-bool value
        /// throws InvalidCastException. The flag only reaches MainUI; the ArrowGame branch does not
        /// receive it.
        /// </summary>
        private void EnterHall(object obj = null)
        {
            bool resetGiftCardNum = false;
            if (obj != null)
            {
                resetGiftCardNum = (bool)obj;
            }
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PlayUI_Close, null);
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.RewardAniUI_Close, null);
            // The current music is stopped before the looping hall track starts, so the two never
            // overlap.
            SingletonUnity<AudioManager>.Instance.StopBGM();
            SingletonUnity<AudioManager>.Instance.PlayBGM("hall_bgm", true);
            if (GameHelper.IsGiftSwitch())
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ArrowGameUI_Open, null);
            }
            else
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.MainUI_Open, resetGiftCardNum);
            }
            GameHelper.PlayGameTimeEvent(1);
            MemoryManager.CleanMemoryMonitor();
        }

        /// <summary>
        /// obj is not read. With the gift switch on, this method does nothing, so the EnterGame
        /// calls from OnGameStart have no visible effect in that mode.
        /// </summary>
        private void EnterGame(object obj)
        {
            if (!GameHelper.IsGiftSwitch())
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.MainTabUI_Close, null);
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.MainUI_Close, null);
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.RainPlayUI_Open, null);
                SingletonUnity<AudioManager>.Instance.StopBGM();
                SingletonUnity<AudioManager>.Instance.PlayBGM("game_bgm", true);
            }
        }

        /// <summary>
        /// The payload must be an SDKOpenConfig; null or any other type is ignored. The game camera
        /// and play UI are hidden before the web UI opens.
        /// </summary>
        private void OpenWb(object obj)
        {
            SDKOpenConfig windowOpenModel = obj as SDKOpenConfig;
            if (windowOpenModel == null)
            {
                return;
            }

            SetCameraVisible(false);
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.H5UI_Open, windowOpenModel);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.hideBroadCast, null);
        }
        
        private bool isInH5 = false;

        private Camera _gameCamera;
        /// <summary>
        /// The camera is found by the name "GameCamera" on the first call and cached for later
        /// calls.
        /// </summary>
        public void SetCameraVisible(bool visible)
        {
            
            if (_gameCamera == null)
            {
                _gameCamera = GameObject.Find("GameCamera").GetComponent<Camera>();
            }

            if (_gameCamera != null)
            {
                _gameCamera.enabled = visible;
            }
            else
            {
                Debug.LogError("GameCamera reference not found!");
            }
            // Play UI visibility follows the requested state even when no camera was found.
            GameHelper.ShowSheepPlayUI(visible);
        }

        public void GetGalleryNet(int imageID, System.Action<bool> action = null)
        {
            StartCoroutine(TextureHelper.GetGalleryFromNet(imageID,action));
        }

        /// <summary>
        /// Unity calls this every frame. The per-frame event fires before the timers are checked.
        /// With a steady deltaTime of 0.4 the one-second counter reads 0.4, 0.8, then 1.2, fires on
        /// the third frame and resets to 0, dropping the extra 0.2, so ticks land slightly late.
        /// </summary>
        public void Update()
        {
            if (!isGameStart)
            {
                return;
            }

            UpdateEvent?.Invoke();
            _secondTime += Time.deltaTime;
            _secondTime1 += Time.deltaTime;

            if (_secondTime >= 1)
            {
                _secondTime = 0;
                UpdateSecondEvent?.Invoke();
            }

            if (_secondTime1 >= 5)
            {
                _secondTime1 = 0;
                UpdateFiveSecondEvent?.Invoke();
            }
        }
        public void AddChangeGiftSwitch(System.Action action)
        {

        }

        public void RemoveChangeGiftSwitch(System.Action action)
        {

        }

        public void SetInH5(bool isInH5)
        {
            this.isInH5 = isInH5;
        }
    }

    /// <summary>
    /// Deserialized with Json.NET under the names "normal" and "url", and handed unchanged by
    /// OpenWb to the web UI.
    /// </summary>
    public class SDKOpenConfig
    {
        /// <summary>
        /// 窗口模式
        /// true = 原生窗口 false=H5内嵌窗口
        /// </summary>
        [JsonProperty("normal")]
        public bool normal;
        
        [JsonProperty("url")]
        public string url;
    }
}

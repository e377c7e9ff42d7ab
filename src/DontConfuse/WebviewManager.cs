using System;
using System.Collections.Generic;
using System.Linq;
using GartaZa;
using Newtonsoft.Json;
using PrivoVel.NetKit;
using UnityEngine;

namespace DontConfuse
{
    /// <summary>
    /// 全屏H5（iOS原生WebView）的封装。
    /// Every setter hands its value to the native view through BrigdeIOS on an iOS device; in the
    /// editor and on other platforms it only logs what it would do.
    /// </summary>
    public class WebviewManager : SingletonUnity<WebviewManager>
    {
        //跨天刷新H5的日期（几号），HallManager回到游戏时比较
        private const string DayKey = "Dayreftimes";
        //上次刷新H5的时间戳（秒）
        private const string RefreshTimeKey = "H5RefreshTime";
        //当天每个链接的刷新次数
        private const string RefreshTimesKey = "H5RefreshTimes";
        //首次启动或者三天后启动使用webType 3
        private const long ReturnSeconds = 3 * 24 * 3600;

        private List<H5RefreshTimes> refreshTimes;

        /// <summary>
        /// 当天各链接的刷新次数，第一次用到时从PlayerPrefs读取
        /// </summary>
        private List<H5RefreshTimes> RefreshTimes
        {
            get
            {
                if (refreshTimes == null)
                {
                    string json = PlayerPrefs.GetString(RefreshTimesKey, "");
                    if (!string.IsNullOrEmpty(json))
                    {
                        refreshTimes = JsonConvert.DeserializeObject<List<H5RefreshTimes>>(json);
                    }
                    refreshTimes ??= new List<H5RefreshTimes>();
                }
                return refreshTimes;
            }
        }

        //是否已设置全屏H5（只有设置过的H5才会加载链接）
        private bool isFullScreen;

        public void SetFullScreen()
        {
            isFullScreen = true;
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.SetFullScreen();
#else
            Debug.Log("[WebviewManager] SetFullScreen");
#endif
        }

        public void SetOffset(int offset_y, int offset_y2)
        {
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.SetOffset(offset_y, offset_y2);
#else
            Debug.Log($"[WebviewManager] SetOffset {offset_y} {offset_y2}");
#endif
        }

        public void SetPadding(float left, float top, float right, float bottom)
        {
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.SetPadding(left, top, right, bottom);
#else
            Debug.Log($"[WebviewManager] SetPadding {left} {top} {right} {bottom}");
#endif
        }

        public void SetDarkThough(bool though)
        {
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.SetDarkThough(though);
#else
            Debug.Log($"[WebviewManager] SetDarkThough {though}");
#endif
        }

        public void SetBtn(int left, int top, int right, int bottom)
        {
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.SetBtn(left, top, right, bottom);
#else
            Debug.Log($"[WebviewManager] SetBtn {left} {top} {right} {bottom}");
#endif
        }

        public void ShowH5View(bool flag)
        {
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.ShowH5View(flag);
#else
            Debug.Log($"[WebviewManager] ShowH5View {flag}");
#endif
        }

        public void setFlyBtnTag(bool flag)
        {
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.setFlyBtnTag(flag);
#else
            Debug.Log($"[WebviewManager] setFlyBtnTag {flag}");
#endif
        }

        public void setRewardBtnTag(bool flag)
        {
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.setRewardBtnTag(flag);
#else
            Debug.Log($"[WebviewManager] setRewardBtnTag {flag}");
#endif
        }

        /// <summary>
        /// 刷新H5链接：每天第一次刷新清零当天各链接的次数并记下日期（几号）。
        /// Only a web view that was set up (SetFullScreen) loads anything. A dark link is drawn by
        /// probability from ConfigSystem.dark_weblist (webType 3 on the first start or after three
        /// days away when there is one, else the other types), a light link likewise from
        /// light_weblist; a link already shown refreshMax times today (refreshMax above 0) is left
        /// out. Each link drawn counts one impression: its daily count goes up, is sent to the view
        /// and reported to the server.
        /// </summary>
        public void RefreshUrl()
        {
            long now = GameHelper.GetNowTime(true);
            int day = DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().Day;
            if (PlayerPrefs.GetInt(DayKey, 0) != day)
            {
                RefreshTimes.Clear();
                PlayerPrefs.SetInt(DayKey, day);
            }

            if (!isFullScreen)
            {
                SaveRefreshTimes();
                return;
            }

            string last = PlayerPrefs.GetString(RefreshTimeKey, "");
            bool isReturn = !long.TryParse(last, out long lastTime) || now - lastTime >= ReturnSeconds;
            PlayerPrefs.SetString(RefreshTimeKey, now.ToString());

            GameUrls dark = PickUrl(ConfigSystem.dark_weblist, isReturn);
            GameUrls light = PickUrl(ConfigSystem.light_weblist, false);
            string darkUrl = dark != null ? dark.webLink : "";
            string lightUrl = light != null ? light.webLink : "";
            AddImpression(dark, true);
            AddImpression(light, false);
            SaveRefreshTimes();

            CommonModel common = ConfigSystem.GetCommonConf();
            bool isGift = GameHelper.IsGiftSwitch();
            string refreshTime = JoinValues(common.darkWVRefreshtime);
            string dailyRefreshTimes = JoinValues(common.darkWVDailyrefreshtimes);
            string clickAddTime = JoinValues(common.WVClickAddTime);
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.addH5Field(common.flyCtRate, common.otherH5switch, common.H5Refreshtime,
                common.darkThoughProbability, common.Dailyrefreshtimes, refreshTime, dailyRefreshTimes,
                darkUrl, lightUrl, isGift, ConfigSystem.web_through_str, clickAddTime);
#else
            Debug.Log($"[WebviewManager] addH5Field {common.flyCtRate} {common.otherH5switch} " +
                      $"{common.H5Refreshtime} {common.darkThoughProbability} {common.Dailyrefreshtimes} " +
                      $"{refreshTime} {dailyRefreshTimes} dark={darkUrl} light={lightUrl} gift={isGift} " +
                      $"through={ConfigSystem.web_through_str} click={clickAddTime}");
#endif
        }

        /// <summary>
        /// 当天某个链接的刷新次数
        /// </summary>
        private H5RefreshTimes GetRefreshTimes(string link)
        {
            return RefreshTimes.FirstOrDefault(item => item.Link == link);
        }

        private GameUrls PickUrl(List<GameUrls> list, bool isReturn)
        {
            var open = list.Where(url => !string.IsNullOrEmpty(url.webLink)
                                         && (url.refreshMax <= 0
                                             || (GetRefreshTimes(url.webLink)?.Times ?? 0) < url.refreshMax))
                .ToList();
            var back = open.Where(url => url.webType == 3).ToList();
            var other = open.Where(url => url.webType != 3).ToList();
            var pool = isReturn && back.Count > 0 ? back : other;
            if (pool.Count == 0)
            {
                return null;
            }

            int index = CommonHelper.GetIndexByChanceList(pool.Select(url => url.probability).ToArray());
            return index >= 0 ? pool[index] : pool[UnityEngine.Random.Range(0, pool.Count)];
        }

        private void AddImpression(GameUrls url, bool isDark)
        {
            if (url == null)
            {
                return;
            }

            H5RefreshTimes times = GetRefreshTimes(url.webLink);
            if (times == null)
            {
                times = new H5RefreshTimes { Link = url.webLink };
                RefreshTimes.Add(times);
            }
            times.Times++;
#if UNITY_IOS && !UNITY_EDITOR
            BrigdeIOS.upDataH5times(url.webLink, times.Times, isDark);
#else
            Debug.Log($"[WebviewManager] upDataH5times {url.webLink} {times.Times} {isDark}");
#endif
            NetApi.H5RefreshTimes<object>(url.webLink, url.webType.ToString());
        }

        private void SaveRefreshTimes()
        {
            PlayerPrefs.SetString(RefreshTimesKey, JsonConvert.SerializeObject(RefreshTimes));
        }

        private static string JoinValues(int[] values)
        {
            return values == null ? "" : string.Join("|", values);
        }
    }
}

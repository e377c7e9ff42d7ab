/*
 * Shared static helpers for a FairyGUI-based Unity game. They convert coordinates and format
 * currency through an exchange-rate table, and they show ads, loading screens, tips and paid-pack
 * dialogs by dispatching UI or game messages. They also roll weighted card-flip rewards from
 * config tables and read or change persisted player values kept in DataMgr, SaveData and
 * PlayerPrefs. Some static state is shared across calls: the cached login model, the interstitial
 * counter, the per-minute log dedup table, the play-time counter and the close-result flag. The
 * close-result flag only turns true once RequestGameConfig's response arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FairyGUI;
using PrivoVel.Net;
using DG.Tweening;
using PrivoVel.Common.Base;
using PrivoVel.NetKit;
using Spine;
using Spine.Unity;
using System.Text;
using Newtonsoft.Json;
using IgnoreOPS;

namespace GartaZa
{
    //游戏功能帮助函数
    public static class GameHelper
    {


        #region  数字随机

        /// <summary>
        /// Builds a string of count digits, each drawn from 0–9 by the integer Random.Range, whose
        /// upper bound is exclusive. Leading zeros can occur, and a count of zero or less gives an
        /// empty string.
        /// </summary>
        public static string GetRandomNum(int count)
        {
            var result = new System.Text.StringBuilder();
            for (int i = 0; i < count; i++)
            {
                // The maximum of 10 is exclusive, so 9 is the largest digit.
                var num = UnityEngine.Random.Range(0, 10);
                result.Append(num);

            }

            return result.ToString();
        }
        #endregion
        #region UnityAPI

        /// <summary>
        /// FairyGUI measures y downwards and Unity measures it upwards, so only y is negated. For
        /// example, (10, 20, 0) becomes (10, -20, 0).
        /// </summary>
        public static Vector3 FguiPotToUnityTrfLocalPot(Vector3 pot)
        {
            Vector3 pos = Vector3.zero;
            pos.x = pot.x;
            pos.y = -pot.y;
            pos.z = pot.z;
            return pos;
        }

        public static int gameType = 0;

        public static bool isVipUnlock = false;

        public static bool IsTemporaryEnd;

        /// <summary>
        /// Memo of formatted strings for values up to 1000, keyed only by the float value.
        /// </summary>
        private static Dictionary<float, string> numDic = new Dictionary<float, string>();

        /// <summary>
        /// Formats num with "f{floatLength}", or with the default ToString when floatLength is
        /// negative. For example, 3.14159 with 2 gives "3.14". Values up to 1000 are cached by
        /// value alone, so a later call for the same value returns the string built on the first
        /// call, whatever floatLength it passes.
        /// </summary>
        public static string GetNumStr(float num, int floatLength = -1)
        {
            

            string numStr = num.ToString(floatLength < 0 ? "" : string.Format("f{0}", floatLength));
            // Values above 1000 skip the cache so that large, varied numbers do not fill the
            // dictionary.
            if (num > 1000)
            {
                
                return numStr;
            }

            if (!numDic.ContainsKey(num))
            {
                numDic.Add(num, numStr);
            }

            return numDic[num];
        }
        #endregion
        #region 系统功能

        #region UI
        /// <summary>
        /// Picks a random duration between min and max (the float Random.Range includes both ends)
        /// and passes it to the timed overload.
        /// </summary>
        public static void ShowLoading(float min = 0.2f, float max = 1f, System.Action onCompleted = null)
        { 
            ShowLoading(UnityEngine.Random.Range(min, max), onCompleted);
        }

        private static int _times = 0;
        public static bool showGameUI = true;
        public static int look_interad_numbers = 0;
        public static bool is_first_login = true;

        /// <summary>
        /// Opens the network-loading UI at once, then a timer closes it after time seconds and runs
        /// onCompleted. The callback therefore always runs after the close message.
        /// </summary>
        public static void ShowLoading(float time, System.Action onCompleted = null)
        {
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.NetLoadingUI_Open, null);
            TimerHelper.mEasy.AddTimer(time, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.NetLoadingUI_Close, null);
                onCompleted?.Invoke();
            });
        }

        #region SC

        //事件提示
        public static void ShowTips(string val, bool isLangue = true)
        {
            // When isLangue is true, val is a language key that Language.GetContent translates.
            // Otherwise it is shown as given.
            string val2 = val;
            if (isLangue)
            {
                val2 = Language.GetContent(val);
            }
            var data = JoastData.GetTips(val2);
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.SCTipsUI_Open, data);
        }
        #endregion

        #region ad
        /// <summary>
        /// Shows a rewarded video through MaxADKit. onCompleted always receives the success flag,
        /// and it runs after the success or failure handling below.
        /// </summary>
        public static void ShowVideoAd(string adId, Action<bool> onCompleted)
        {
            MaxADKit.ShowVideo(adId, (isSuccess) =>
            {
                if (isSuccess)
                {
                    BaseDispatcher<CtrlDispatcher, uint, object>.Instance.Dispatch(CtrlMsg.WatchVideoFinish, null);
                   
                    // A finished rewarded video resets the interstitial counter that
                    // addInterAdnumber counts up, which pushes back the next forced interstitial.
                    look_interad_numbers = 0;
                    
                    // Type 1 marks a rewarded video in the adWatchOver server event;
                    // ShowInterstitial reports type 2.
                    AdOverEvent(1);
                }
                else
                {
                    ShowTips("not_ads", true);
                }
                onCompleted?.Invoke(isSuccess);
            });
        }

       
        public static Dictionary<string, string> adCallbackInfo = new Dictionary<string, string>();
        
        //插屏
        public static void ShowInterstitial(string key)
        {
            // Only a successful show changes state: the saved play count is incremented and saved,
            // a finish message is dispatched and the server event is posted. A failed show does
            // nothing.
            MaxADKit.ShowInterstitial(key, (isSuccess) =>
            {
                if (isSuccess)
                {
                    SaveData.GetSaveObject().InterstitialPLayNum++;
                    SaveData.SaveDataFunc();
                    BaseDispatcher<CtrlDispatcher, uint, object>.Instance.Dispatch(CtrlMsg.WatchIntVideoFinish, null);

                    // Only the interstitial shown with the "AfterReward" key sends the extra
                    // tracking event.
                    if (key == "AfterReward")
                    {
                        TrackKit.SendEvent(ADEventTrack.Event, ADEventTrack.Property.afterRewardAdEnd, 1);
                    }
                    AdOverEvent(2);
                }
            });
        }
        #endregion

        // -通过FGUI.GObject获取本地节点屏幕坐标>基于FairyGUI的UI系统
        public static Vector2 GetUICenterPosition(GObject gObject, bool isCenter = false)
        {
            // With isCenter false, half the object's size is added to its origin in GRoot
            // coordinates, giving its center. For a 200×100 object at root (50, 80), that is (150,
            // 130). With isCenter true, the converted origin is returned without an offset.
            var offset = Vector2.zero;
            if (!isCenter)
            {
                offset = gObject.size / 2;
            }
            return gObject.LocalToRoot(Vector2.zero, GRoot.inst) + offset;
        }

        //fuigTransition播放 是否重置
        public static void PlayFGUIFx(Transition transition, bool isReset = true, PlayCompleteCallback onCompleted = null)
        {
            // With isReset, a running transition is stopped first so the Play below restarts it
            // from the beginning. Without isReset, a running transition keeps going and only its
            // completion callback is replaced.
            if (isReset && transition.playing)
                transition.Stop();

            if (!transition.playing)
                transition.Play();
            // SetCompleteEvent replaces any earlier callback, even when Play was skipped.
            transition.SetCompleteEvent(onCompleted);
        }
        #endregion
        #region 时间
        /// <summary>
        /// 获取今天剩余时间（精确到秒）
        /// </summary>
        /// <returns></returns>
        public static int GetTomorrowCountTime()
        {
            // Seconds left until local midnight, from the device clock. At 18:30:15, 86400 − 64800
            // − 1800 − 15 = 19785.
            DateTime nowDate = DateTime.Now;
            return 24 * 60 * 60 - nowDate.Hour * 3600 - nowDate.Minute * 60 - nowDate.Second;
        }

        // 返回当前真实时间戳
        public static long GetNowTime(bool isFix = false)
        {
            // Reads the timestamp from DateTimeManager rather than the device clock; isFix is not
            // read.
            return BaseInterfaceManager<DateTimeManager>.Instance.GetCurrTimestamp();
        }

        /// <summary>
        /// 判断某个时间（秒）是不是在今天,offset：偏移量，isInclude：是否包含
        /// </summary>
        public static bool InToday(long time, int offset = 0, bool isInclude = false)
        {
            // Turns time (seconds since the Unix epoch, shifted into local time) into a date at
            // midnight, and compares it with the DateTimeManager date moved by offset days, also
            // at midnight. The result is true for any later day, not only an equal one. With
            // offset −1 and isInclude true, a timestamp from yesterday or today qualifies.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            startTime = startTime.AddSeconds(time);
            startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0, 0);
            DateTime endTime = BaseInterfaceManager<DateTimeManager>.Instance.GetCurrDateTime().AddDays(offset);
            endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 0, 0, 0, 0);
            if (isInclude)
                return startTime >= endTime;
            else
                return startTime > endTime;
        }
        #endregion

        #endregion
        #region 用户信息
        public static void SetSelfAvatar(GLoader gLoader, int avatarId = 0)
        {
            // The trailing true is passed straight to TextureHelper.SetAvatarToLoader; avatarId 0
            // is the default.
            TextureHelper.SetAvatarToLoader(avatarId, gLoader, true);
        }

        public static void SetSelfCountryFlag(GLoader gLoader)
        {
            // The country from the cached login model is lowercased twice, here and again in
            // SetCountryFlag; both are harmless.
            SetCountryFlag(gLoader, GetLoginModel().Country.ToLower());
        }

        public static void SetCountryFlag(GLoader countryFlagLoader, string country)
        {
            // Flag sprites are looked up by lowercase country code in the "Atlas.Flag" atlas. If a
            // code has no sprite, the "us" flag is used instead.
            var countryFlagSprite = Singleton<LoadKit>.Instance.LoadSprite("Atlas.Flag", country.ToLower(), true);

            if (countryFlagSprite == null)
            {
                countryFlagSprite = Singleton<LoadKit>.Instance.LoadSprite("Atlas.Flag", "us", true);
            }

            NTexture countryFlagTexture = new NTexture(countryFlagSprite);
            countryFlagLoader.texture = countryFlagTexture;
        }

        /// <summary>
        /// Cuts name to its first length characters and appends suffix. For example, "abcdefghij"
        /// with length 6 becomes "abcdef...". Null, empty or short names are returned unchanged.
        /// </summary>
        public static string LimitName(string name, int length, string suffix = "...")
        {
            if (!string.IsNullOrEmpty(name) && name.Length > length)
            {
                name = name.Substring(0, length) + suffix;
            }
            return name;
        }

        /// <summary>
        /// A blank or whitespace name is replaced by a fixed fallback before any trimming, so the
        /// field is never left empty.
        /// </summary>
        public static void SetName(GTextField gTextField, string name = "", bool isLimit = false, int length = 6)
        {
            if (string.IsNullOrEmpty(name) || name.IsNullOrWhiteSpace())
            {
                name = "LoveLegend";
            }
            if (isLimit)
                name = LimitName(name, length);
            gTextField.text = name;
        }

        // 玩家公开昵称,无名称取邀请码
        public static string GetUserName()
        {
            // Falls back from the stored player name to the invite code. The fixed fallback is
            // used only when the invite code is null, so an empty invite code is returned as is.
            var name = DataMgr.PlayerName.Value;
            if (string.IsNullOrEmpty(name) || name.IsNullOrWhiteSpace())
            {
                name = GetPlayerInviteCode();
            }
            if (name == null)
            {
                name = "LoveLegend";
            }
            return name;
        }

        // 玩家邀请码
        public static string GetPlayerInviteCode()
        {
            return GetLoginModel().InviteCode;
        }

        public static long GetUID()
        {
            return GetLoginModel().Uid;
        }

        #endregion

        #region UI应用
        /// <summary>
        /// UI置顶
        /// </summary>
        public static void OnRiseUI(int itemId, UILayerType layerType = UILayerType.Highest)
        {
            // Raises the item's sorting order by 500 and moves it to layerType. OnRiseUIRecover
            // subtracts the same 500, so each raise must be paired with exactly one recover, or
            // the order drifts.
            GComponent uiAnchor = GetItemUI(itemId);
            if (uiAnchor != null)
            {
                SetUILayer(uiAnchor, uiAnchor.sortingOrder + 500, layerType);
            }
        }

        /// <summary>
        /// UI置顶恢复
        /// </summary>
        public static void OnRiseUIRecover(int itemId, UILayerType layerType = UILayerType.Top)
        {
            // Undoes OnRiseUI's +500 shift and then lets UIManager reset the object's layer.
            var uiAnchor = GetItemUI(itemId);
            if (uiAnchor == null)
            {
                return;
            }

            SetUILayer(uiAnchor, uiAnchor.sortingOrder - 500, layerType);
            var uIManager = SingletonUnity<UIManager>.Instance;
            uIManager.ResetGObjectUILayer(new GObject[] { uiAnchor });
        }

        public static GComponent GetItemUI(int itemId)
        {
            
            return null;
        }

        public static void SetUILayer(GObject gObject, int sortingOrder, UILayerType layerType)
        {
            // The sorting order is set before UIManager places the object on its layer.
            gObject.sortingOrder = sortingOrder;
            var uIManager = SingletonUnity<UIManager>.Instance;
            uIManager.SetGObjectUILayer(layerType, new GObject[] { gObject });
        }


        #endregion

        #region 登录信息
        /// <summary>
        /// The first non-null LoginKit model is cached and never refreshed. While LoginKit returns
        /// null, each call asks again.
        /// </summary>
        public static LoginModel GetLoginModel()
        {
            if (loginModel != null)
                return loginModel;
            return loginModel = LoginKit.Instance.LoginModel;
        }

        private static LoginModel loginModel;
        public static string trace_id;

        // 检测名称合法性
        public static bool CheckNameValidly(string name)
        {
            // Accepts only non-empty names made entirely of ASCII letters; digits, spaces and
            // accented letters fail.
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            return System.Text.RegularExpressions.Regex.IsMatch(name, "^[a-zA-Z]*$");
        }
        #endregion

        /// <summary>
        /// The login model's IsMagic flag gates every cash-style feature in this class: first
        /// reward, petty reward, statement view, level tips and RD price strings.
        /// </summary>
        public static bool IsGiftSwitch()
        {
            return GetLoginModel().IsMagic;
        }

        public static decimal Get101()
        {
            // Currency 101 is the coin balance; GetReward below grants this id.
            return DataMgr.Coin.Value;
        }

        public static decimal Get102()
        {
            // Currency 102 is the ticket balance, the one that addMoney changes.
            return DataMgr.Ticket.Value;
        }


        #region 场景物件
        //一次场景移动持续时间
        public static void InitGalleryView(GList glist, int numItems, float duration, ListItemRenderer OnRendererPersonItem, int itemWidth)
        {
            // Sets the renderer before numItems, so that the items FairyGUI builds when numItems
            // is assigned are rendered by it. moveW is the content width beyond the view. For
            // example, 10 items of 200 in a 1000-wide view give moveW 1000.
            glist.itemRenderer = OnRendererPersonItem;
            glist.numItems = numItems; //循环滚动
            float moveW = itemWidth * glist.numItems - glist.viewWidth;

            // Kills any tween with this list as its id, so a repeated call replaces the scroll
            // instead of stacking a second one.
            DOTween.Kill(glist);
            // Tweens to moveW + 300 while clamping at moveW. For the last 300/(moveW+300) of each
            // loop the list holds at its end before the loop restarts from 0. With moveW 1000, the
            // list holds for 3/13 of the duration.
            DOVirtual.Float(0, moveW + 300, duration, prg =>
            {
                // A disposed list kills its own tween from inside the update, so the endless loop
                // stops with the list.
                if (glist.isDisposed)
                {
                    DOTween.Kill(glist);
                    return;
                }
                if (prg > moveW)
                    return;
                glist.scrollPane.SetPosX(prg, false);
            }).SetLoops(-1).SetId(glist);
        }
        #endregion

        #region 各种GG
        public static SkeletonAnimation ShowFinger(GGraph target, GTweenCallback onComplete = null)
        {
            Action fxCallBack = null;
            // FXManager creates the hand effect under target; the returned callback reference is
            // not used afterwards.
            var sklAni = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(target, Fx_Type.fx_hand_pre, ref fxCallBack);

            // Loops the "idle" animation on track 0 indefinitely.
            sklAni.state.SetAnimation(0, "idle", true);

            // Fades the target in over 0.3 s. onComplete is attached to this fade, not to the
            // animation.
            CommonHelper.FadeIn(target, 0.3f, 0).OnComplete(onComplete);

            return sklAni;
        }


        public static void ShowGuide(int _step, Vector2 _targeSize, Vector2 _targePos, Action _onEnd = null, GObject _fingerGuideObj = null)
        {
        }

        #endregion

        public static CommonModel GetCommonModel()
        {
            return ConfigSystem.GetCommonConf();
        }
        #region 货币相关

        /// <param name="currency">美金草稿金额</param>
        public static string Get102Str(decimal currency)
        {
            // Converts a USD amount by the local rate's Multi and prefixes the pay icon. For
            // example, 1.5 at Multi 7 gives the icon plus 10.50, in "N" format with group
            // separators. The decimal places follow the current culture.
            ExchangeRate getExchangeRateVo = GetExchangeRateVo();
            decimal num = currency * (decimal)getExchangeRateVo.Multi;
            return string.Format("{0}{1:N}", getExchangeRateVo.Payicon, num);
        }



        /// <param name="currency">美金草稿金额</param>
        public static string Get102Reward(decimal currency)
        {
            // Same conversion as Get102Str but without the currency icon.
            ExchangeRate getExchangeRateVo = GetExchangeRateVo();
            decimal num = currency * (decimal)getExchangeRateVo.Multi;
            return string.Format("{0:N}", num);
        }

        public static string Get101Str(decimal currency = -1)
        {

            // −1 is a sentinel meaning "use the current coin balance". The result is formatted
            // with thousands separators and no decimals.
            if (currency == -1)
            {
                currency = DataMgr.Coin.Value;
            }
            return string.Format("{0:N0}", currency);
        }

        /// <summary>
        /// Extension form of Get102Str, so a decimal can call .getPrice() directly.
        /// </summary>
        public static string getPrice(this decimal ch)
        {
            ExchangeRate getExchangeRateVo = GetExchangeRateVo();
            decimal num = ch * (decimal)getExchangeRateVo.Multi;
            return string.Format("{0}{1:N}", getExchangeRateVo.Payicon, num);
        }

        public static string ChooseCurrency()
        {
            return GetExchangeRateVo().Payicon;
        }

        public static ExchangeRate GetExchangeRateVo()
        {
            // Returns the first ExchangeRate row whose CountryKey contains the uppercased current
            // code, and falls back to the first row. The config must therefore hold at least one
            // row.
            string currCountry = GetCurrCountry();
            List<ExchangeRate> config = ConfigSystem.GetConfig<ExchangeRate>();
            foreach (var value in config)
            {
                if (value.CountryKey.Contains(currCountry))
                    return value;


            }
            return config[0];
        }

        public static float GetExchangeRateMulti()
        {
            return GetExchangeRateVo().Multi;
        }

        public static string GetCurrCountry()
        {

            var country = "US";
            try
            {
                // The "country" is the current language code uppercased. If the lookup throws, the
                // error is logged and "US" is kept.
                country = Language.getCurrentLanguage();
            }
            catch (Exception ex)
            {
                Debug.LogError("无法获取国家代码: " + ex.Message);
            }

            return country.ToUpper();
        }

        public static string GetDeviceLanguage()
        {
            return "US";
        }
        #endregion

        public static string GetPaymentPayer()
        {
            return "PayPal";
        }

        public static bool CheckAccountValidly(string account)
        {
            // Accounts are validated only as e-mail addresses.
            return CheckEMailValidly(account);
        }

        public static bool CheckEMailValidly(string eMail)
        {
            if (string.IsNullOrEmpty(eMail))
            {
                return false;
            }
            if (eMail.IsNullOrWhiteSpace())
            {
                return false;
            }

            // Requires a local part of word characters, dashes or dots, then either a bracketed
            // numeric prefix or dot-terminated domain labels. It ends in 2–4 letters or 1–3
            // digits, with an optional "]". A six-letter ending fails.
            return System.Text.RegularExpressions.Regex.IsMatch(eMail, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }



        #region 日/周/月签 
        public static bool IsContinuousSignIn()
        {
            // With no sign-ins, or with seven or more recorded (the milestone was claimed), the
            // streak is not treated as continuing.
            if (DataMgr.SignState.Value.Count == 0)
                return false;
            if (DataMgr.SignState.Value.Count >= 7)//已领取过里程碑
                return false;
            // The streak continues only if the latest sign-in timestamp falls on yesterday or
            // later; InToday is called with offset −1 and inclusive.
            return InToday(DataMgr.SignState.Value[DataMgr.SignState.Value.Count - 1], -1, true);

        }


        #endregion


        #region 翻卡奖励

        public static float[] GetRewardValue(int type)
        {
            // The tier starts at 1 and rises by one per history entry with status Inline, capped
            // at 3. Zero Inline entries give tier 1, and four give tier 3.
            int index = 1;
            for (int i = 0; i < DataMgr.MakeupTaskHistory.Value.Count; i++)
            {
                if (DataMgr.MakeupTaskHistory.Value[i].status == MakeupTaskStatus.Inline)
                {
                    index++;
                }
            }
            if (index > 3)
            {
                index = 3;
            }

            // The row is chosen from the coin balance using RewardNum's ranges, even when the
            // Small or Large table is read below. Those tables must have matching row order.
            int index1 = GetValueIndex(index);
            if (index1 != -1)
            {
                if (type == 0)
                {
                    return GetValue(ConfigSystem.GetConfig<SmallrewardNum>()[index1], index);
                }
                else if (type == 1)
                {
                    return GetValue(ConfigSystem.GetConfig<LargerewardNum>()[index1], index);
                }
                else if (type == 2)
                {
                    return GetValue(ConfigSystem.GetConfig<RewardNum>()[index1], index);
                }
            }


            // With no matching row, or a type other than 0–2, the result is {0, 0}.
            return new float[2];

        }

        /// <summary>
        /// Scans RewardNum rows for the range holding the coin balance, using ch_1, ch_2 or ch_3
        /// for the tier. Every row except the last is a half-open [min, max) range; the last is
        /// open-ended from min. For example, with rows [0,100), [100,500) and 500+, a balance of
        /// 250 gives row 1. A negative balance gives row 0, and −1 means no row matched.
        /// </summary>
        static int GetValueIndex(int index)
        {
            var ch = Get101();
            var conf = ConfigSystem.GetConfig<RewardNum>();
            int value = -1;
            if (ch < 0)
                value = 0;
            else
            {
                for (int i = 0; i < conf.Count; i++)
                {
                    RewardNum vo = conf[i];
                    int[] valueArr = null;
                    switch (index)
                    {
                        case 1:
                            valueArr = vo.ch_1;
                            break;
                        case 2:
                            valueArr = vo.ch_2;
                            break;
                        case 3:
                            valueArr = vo.ch_3;
                            break;
                    }

                    if (i < conf.Count - 1)
                    {
                        if (ch >= valueArr[0] && ch < valueArr[1])
                        {
                            value = i;
                            break;
                        }
                    }
                    else
                    {
                        if (ch >= valueArr[0])
                        {
                            value = i;
                            break;
                        }
                    }
                }
            }

            return value;
        }



        /// <summary>
        /// Returns {value, boost}. The value is drawn uniformly from nor_level[0]..nor_level[1] and
        /// rounded to two decimals. The boost is picked from Boost_level by weight, falling back to
        /// rv_level if no weight is hit. Levels other than 1–3 leave the arrays null.
        /// </summary>
        static float[] GetValue(SmallrewardNum rewardNumVo, int level)
        {
            float[] valueArr = null;
            float boost = 0;
            int[] weightArr = null;
            int[] typeArr = null;
            switch (level)
            {
                case 1:
                    valueArr = rewardNumVo.nor_1;
                    boost = rewardNumVo.rv_1;
                    weightArr = rewardNumVo.weight_1;
                    typeArr = rewardNumVo.Boost_1;
                    break;
                case 2:
                    valueArr = rewardNumVo.nor_2;
                    boost = rewardNumVo.rv_2;
                    weightArr = rewardNumVo.weight_2;
                    typeArr = rewardNumVo.Boost_2;
                    break;
                case 3:
                    valueArr = rewardNumVo.nor_3;
                    boost = rewardNumVo.rv_3;
                    weightArr = rewardNumVo.weight_3;
                    typeArr = rewardNumVo.Boost_3;
                    break;
            }

            int totalWeight = 0;
            for (int i = 0; i < weightArr.Length; i++)
            {
                totalWeight += weightArr[i];
            }
            // The integer draw is in [0, total). For weights [50, 30, 20], a draw of 65 passes the
            // first sum of 50, stops at 80 and takes index 1. If every weight is 0, the draw is 0,
            // nothing is hit and boost stays rv_level.
            int val = UnityEngine.Random.Range(0, totalWeight);
            int weight = 0;
            for (int i = 0; i < weightArr.Length; i++)
            {
                weight += weightArr[i];
                if (val < weight)
                {
                    boost = typeArr[i];
                    break;
                }
            }

            // The float Random.Range includes both ends, so either bound can be returned before
            // rounding.
            float value = UnityEngine.Random.Range(valueArr[0], valueArr[1]);
            value = (float)Math.Round(value, 2);
            return new float[] { value, boost };
        }

        /// <summary>
        /// Identical weighted draw to the SmallrewardNum overload, reading the LargerewardNum
        /// fields.
        /// </summary>
        static float[] GetValue(LargerewardNum rewardNumVo, int level)
        {
            float[] valueArr = null;
            float boost = 0;
            int[] weightArr = null;
            int[] typeArr = null;
            switch (level)
            {
                case 1:
                    valueArr = rewardNumVo.nor_1;
                    boost = rewardNumVo.rv_1;
                    weightArr = rewardNumVo.weight_1;
                    typeArr = rewardNumVo.Boost_1;
                    break;
                case 2:
                    valueArr = rewardNumVo.nor_2;
                    boost = rewardNumVo.rv_2;
                    weightArr = rewardNumVo.weight_2;
                    typeArr = rewardNumVo.Boost_2;
                    break;
                case 3:
                    valueArr = rewardNumVo.nor_3;
                    boost = rewardNumVo.rv_3;
                    weightArr = rewardNumVo.weight_3;
                    typeArr = rewardNumVo.Boost_3;
                    break;
            }

            int totalWeight = 0;
            for (int i = 0; i < weightArr.Length; i++)
            {
                totalWeight += weightArr[i];
            }
            int val = UnityEngine.Random.Range(0, totalWeight);
            int weight = 0;
            for (int i = 0; i < weightArr.Length; i++)
            {
                weight += weightArr[i];
                if (val < weight)
                {
                    boost = typeArr[i];
                    break;
                }
            }

            float value = UnityEngine.Random.Range(valueArr[0], valueArr[1]);
            value = (float)Math.Round(value, 2);
            return new float[] { value, boost };
        }


        /// <summary>
        /// Identical weighted draw to the other overloads, reading the RewardNum fields.
        /// </summary>
        static float[] GetValue(RewardNum rewardNumVo, int level)
        {
            float[] valueArr = null;
            float boost = 0;
            int[] weightArr = null;
            int[] typeArr = null;
            switch (level)
            {
                case 1:
                    valueArr = rewardNumVo.nor_1;
                    boost = rewardNumVo.rv_1;
                    weightArr = rewardNumVo.weight_1;
                    typeArr = rewardNumVo.Boost_1;
                    break;
                case 2:
                    valueArr = rewardNumVo.nor_2;
                    boost = rewardNumVo.rv_2;
                    weightArr = rewardNumVo.weight_2;
                    typeArr = rewardNumVo.Boost_2;
                    break;
                case 3:
                    valueArr = rewardNumVo.nor_3;
                    boost = rewardNumVo.rv_3;
                    weightArr = rewardNumVo.weight_3;
                    typeArr = rewardNumVo.Boost_3;
                    break;
            }

            int totalWeight = 0;
            for (int i = 0; i < weightArr.Length; i++)
            {
                totalWeight += weightArr[i];
            }
            int val = UnityEngine.Random.Range(0, totalWeight);
            int weight = 0;
            for (int i = 0; i < weightArr.Length; i++)
            {
                weight += weightArr[i];
                if (val < weight)
                {
                    boost = typeArr[i];
                    break;
                }
            }

            float value = UnityEngine.Random.Range(valueArr[0], valueArr[1]);
            value = (float)Math.Round(value, 2);
            return new float[] { value, boost };
        }

        public static decimal GetQuizRate()
        {

            return 0;
        }
        #endregion

        public static decimal GetNormalRewardValue()
        {
            return 0;
        }

        /// <summary>
        /// Grants coins with only the fly and value-change effects: no dialog and no ad condition.
        /// </summary>
        public static void GetRewardOnly(decimal value, RewardOrigin origin, GObject startGObject = null, GObject endGObject = null, Action<bool> onCompleted = null, decimal rate = 1)
        {
            GetReward(value, origin, startGObject, endGObject, false, false, onCompleted, rate);
        }


        public static void GetReward(decimal value, RewardOrigin origin, GObject startGObject = null,
            GObject endGObject = null, bool isDialog = true, bool isNeedAd = true,
            Action<bool> onCompleted = null, decimal rate = 1, decimal ctRate = 50)
        {
            // Builds one currency-101 entry with multiRate and optional fly start and end points
            // taken from the centers of UI objects, then dispatches it as GameMsg.GetReward for a
            // reward handler to display and apply.
            var rewardData = new RewardData();

            var currencyReward = new RewardSingleData(101, value, origin)
            {
                multiRate = rate
            };
            if (startGObject != null)
            {
                currencyReward.startPosition = GetUICenterPosition(startGObject);
            }
            if (endGObject != null)
            {
                currencyReward.endPosition = GetUICenterPosition(endGObject);
            }

            rewardData.AddReward(currencyReward);

            // Only the dialog form sets condition, choosing whether an ad is needed; the fly-only
            // form leaves condition at its default.
            if (isDialog)
            {
                rewardData.displayType = RewardDisplayType.Dialog | RewardDisplayType.RewardFly | RewardDisplayType.ValueChange;
                rewardData.condition = isNeedAd ? RewardCondition.NeedAd : RewardCondition.NotNeedAd;
            }
            else
            {

                rewardData.displayType = RewardDisplayType.RewardFly | RewardDisplayType.ValueChange;
            }
            rewardData.AddCompleted(onCompleted);

            rewardData.ctRate = ctRate;

            GameDispatcher.Instance.Dispatch(GameMsg.GetReward, rewardData);
        }

       
        /// <summary>
        /// Variant of GetRewardOnly for any currency id, with explicit screen positions instead of
        /// UI objects.
        /// </summary>
        public static void GetRewardOnly1(int id,decimal value, RewardOrigin origin, 
            Vector2 startPos, Vector2 endPos , Action<bool> onCompleted = null, decimal rate = 1)
        {
            GetReward1(id, value, origin, startPos,endPos,false,false, onCompleted, rate);
        }
     
        /// <summary>
        /// Same flow as GetReward, but the reward id and both positions are given directly.
        /// </summary>
        public static void GetReward1(int id,decimal value, RewardOrigin origin,
            Vector2 startPos,Vector2 endPos,bool isDialog = true, bool isNeedAd = true,
            Action<bool> onCompleted = null, decimal rate = 1, decimal ctRate = 50)
        {
            var rewardData = new RewardData();

            var currencyReward = new RewardSingleData(id, value, origin)
            {
                multiRate = rate
            };
            currencyReward.startPosition = startPos;
            currencyReward.endPosition = endPos;
            rewardData.AddReward(currencyReward);

            if (isDialog)
            {
                rewardData.displayType = RewardDisplayType.Dialog | RewardDisplayType.RewardFly | RewardDisplayType.ValueChange;
                rewardData.condition = isNeedAd ? RewardCondition.NeedAd : RewardCondition.NotNeedAd;
            }
            else
            {

                rewardData.displayType = RewardDisplayType.RewardFly | RewardDisplayType.ValueChange;
            }
            rewardData.AddCompleted(onCompleted);

            rewardData.ctRate = ctRate;

            GameDispatcher.Instance.Dispatch(GameMsg.GetReward, rewardData);
        }

        public static void addInterAdnumber()
        {
            // Counts finished games. Once the count reaches the configured playtimes and ads were
            // not removed, it resets and rolls 0–99. An interstitial shows when the roll is below
            // interstitialtype, so 30 means a 30% chance. The count resets even when the roll
            // fails.
            look_interad_numbers++;
            if (SaveData.GetSaveObject().is_get_removead == false && look_interad_numbers >= ConfigSystem.GetCommonConf().playtimes)
            {
                look_interad_numbers = 0;

                var rand = UnityEngine.Random.Range(0, 100);
                if (rand < ConfigSystem.GetCommonConf().interstitialtype)
                {
                    ShowInterstitial("interstitial_gameend");
                }

            }
        }

        public static decimal GetVideoRate()
        {

            return 0;
        }

        // 修改、获取道具数量
        public static int GetItemNumber(int type)
        {
            // Types 0, 1 and 2 map to the remove, back and refresh prop counts. Any other type
            // reads as 0 and is ignored by the setters.
            var value = 0;
            switch (type)
            {
                case 0: value = DataMgr.PropRemoveNum.Value; break;
                case 1: value = DataMgr.PropBackNum.Value; break;
                case 2: value = DataMgr.PropRefreshNum.Value; break;
            }
            return value;
        }

        public static void SetItemNumber(int type, int value)
        {
            switch (type)
            {
                case 0: DataMgr.PropRemoveNum.Value = value; break;
                case 1: DataMgr.PropBackNum.Value = value; break;
                case 2: DataMgr.PropRefreshNum.Value = value; break;
            }
        }

        public static void AddItemNumber(int type, int change)
        {
            switch (type)
            {
                case 0: DataMgr.PropRemoveNum.Value += change; break;
                case 1: DataMgr.PropBackNum.Value += change; break;
                case 2: DataMgr.PropRefreshNum.Value += change; break;

            }
        }

        // 修改、获取关卡章节关卡
        public static int GetLevel()
        {
            // Current game level, stored through DataMgr.
            return DataMgr.GameLevel.Value;
        }

        public static void SetLevel(int level)
        {
            DataMgr.GameLevel.Value = level;
        }

        //挑战关卡第几次
        public static int GetLevelstate()
        {
            // Resurrection state counter for the current challenge, stored through DataMgr.
            return DataMgr.ResurrectionState.Value;
        }

        //挑战关卡第几次

        public static void SetLevelstate(int state)
        {
            DataMgr.ResurrectionState.Value = state;
        }

        // 修改、获取金币数量

        public static int GetGoldNumber()
        {
            // Casting the decimal balance to int drops the fraction.
            return (int)Get101();
        }

        public static void AddGoldNumber(int value)
        {
            AddGold(value);
        }

        public static bool CheckGoldNumber(int target)
        {
            return GetGoldNumber() >= target;
        }

        // 游戏时长
        public static void AddGameTime()
        {


            // Batches ticks: calls 1 through 10 raise _times to 10. The 11th call adds those 10 to
            // GameTime, resets and counts itself as 1, so each flush after the first adds 10.
            if (_times >= 10)
            {
                DataMgr.GameTime.Value += _times;
                _times = 0;
            }
            _times++;
        }

        public static int GetGameTime()
        {
            return DataMgr.GameTime.Value;
        }

        public static void SetGameday()
        {
            // Only the day of the month (1–31) is stored, so the same day number in another month
            // compares equal.
            DataMgr.GameDay.Value = DateTime.Now.Day;
        }

        public static int GetGameday()
        {
            return DataMgr.GameDay.Value;
        }

        public static int GetGameExp()
        {
            return DataMgr.GameExperience.Value;
        }

        public static void AddGameExp(int change)
        {
            DataMgr.GameExperience.Value += change;
        }

        public static void ResetGameExp()
        {
            DataMgr.GameExperience.Value = 0;
        }

        /// <summary>
        /// Returns how many Passportrewards thresholds the experience has reached. For example,
        /// with thresholds [100, 250, 500] and 260 experience, the result is 2. Passing every
        /// threshold returns the row count.
        /// </summary>
        public static int GetBattleLv()
        {
            var exp = GetGameExp();

            var needBattleLvExp = ConfigSystem.GetConfig<Passportrewards>();
            for (int i = 0; i < needBattleLvExp.Count; i++)
            {
                if (exp < needBattleLvExp[i].Eliminating_quantity)
                {
                    return i;
                }
            }

            return needBattleLvExp.Count;
        }

        public static void AddGold(int a)
        {
            // The int overload dispatches Gold_refresh so coin displays update.
            DataMgr.Coin.Value = DataMgr.Coin.Value + a;
            GameDispatcher.Instance.Dispatch(GameMsg.Gold_refresh, null);
        }

        public static void AddGold(float a)
        {
            // The float is truncated toward zero: 2.9 adds 2 and −1.5 adds −1. No refresh message
            // is sent.
            DataMgr.Coin.Value = DataMgr.Coin.Value + (int)a;
        }

        public static bool needShowLevelstate(int id = -1)
        {
            // Last() requires a non-empty MakeupTaskHistory. The id of the latest task's table row
            // is the default limit.
            var nextConfId = MakeupModel.GetData(DataMgr.MakeupTaskHistory.Value.Last().tableId).id;
            int makeupLevel = DataMgr.ChLevel.Value;
            int maxId = nextConfId;
            // Passing an id sets the limit to id + 1. The method returns true while ChLevel is
            // below the limit.
            if (id != -1)
            {
                maxId = id + 1;
            }
            if (makeupLevel < maxId)
            {
                return true;
            }
            return false;
        }

        public static void addMoney(int a)
        {
            // Currency 102 (tickets), added as an exact decimal.
            DataMgr.Ticket.Value += a;
        }

        public static void addMoney(float a)
        {
            // Adds through float arithmetic, so the balance takes float precision at each call.
            DataMgr.Ticket.Value = (decimal)((float)DataMgr.Ticket.Value + a);

        }

        public static Dictionary<string, bool> statusDic = new Dictionary<string, bool>();

        public static Dictionary<string, Dictionary<string, bool>> statusDic2 = new Dictionary<string, Dictionary<string, bool>>();

        /// <summary>
        /// Runs only when the login model enables DebugLog. Each distinct message-and-stack pair is
        /// handled once per minute: the MD5 of both is recorded under a "yyyy_MM_dd_HH_mm" bucket.
        /// </summary>
        public static void SendLogToServer(string message, string stacktrace, LogType type)
        {
            if (!GetLoginModel().DebugLog)
                return;
            var t = DateTime.Now;
            string timeString = t.ToString("yyyy_MM_dd_HH_mm");
            string logKey = MD5Kit.GetStringMD5(message + stacktrace);
            if (!statusDic2.ContainsKey(timeString))
            {
                statusDic2.Add(timeString, new Dictionary<string, bool>());
            }
            if (!statusDic2[timeString].ContainsKey(logKey))
            {
                statusDic2[timeString].Add(logKey, false);
            }
            if (statusDic2[timeString][logKey])
            {
                return;
            }

            // Reads the cached login field directly and keeps uid 0 when no login has been cached.
            long uid = 0;
            if (loginModel != null && loginModel.Uid != 0)
                uid = loginModel.Uid;

            var logData = new
            {
                uid,
                deviceModel = SystemInfo.deviceModel,
                operatingSystem = SystemInfo.operatingSystem,
                networkType = GetNetworkType(),
                deviceId = SystemInfo.deviceUniqueIdentifier,
                identifier = "com.example.legend",
                version = Application.version,
                attribution = SuperApplication.Instance.attribution,
                level = type == LogType.Error ? "error" : "warn",
                message,
                stacktrace
            };

            // The pair is marked as handled only after the payload is built, so the same pair
            // returns early for the rest of that minute.
            statusDic2[timeString][logKey] = true;
        }

        private static string GetNetworkType()
        {
            // Maps Unity reachability to a label; NotReachable keeps "Not Connected".
            string networkType = "Not Connected";

            // 判断网络连接类型
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    networkType = "Mobile Data"; // 当前使用移动数据网络
                    break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    networkType = "Wi-Fi"; // 当前使用 Wi-Fi
                    break;
            }
            return networkType;
        }

       private static GameObject RainPlayUI;

       public static void ShowSheepPlayUI(bool isShow) 
       {  
           // GameObject.Find runs only until the object is found; a miss is retried on the next
           // call.
           if (RainPlayUI == null)
           {
               RainPlayUI = GameObject.Find("(ArrowGameUI)com_arrow_game");
           }
           if (RainPlayUI != null)
           {
               // Hidden means moved to x −2000 rather than deactivated, so the object keeps
               // running.
               RainPlayUI.transform.localPosition = isShow ? new Vector3(0,0,0) : new Vector3(-2000,0,0);
           }
        } 

        public static void IsShowFirstReward()
        {
            if (!DataMgr.GetFirstReaward.Value)
            {
                // The flag is set before paying out, so a later call cannot grant the bonus
                // twice.
                DataMgr.GetFirstReaward.Value = true;
                if (IsGiftSwitch())
                {

                    // InitialNum is scaled by the local exchange multiplier.
                    addMoney(ConfigSystem.GetCommonConf().InitialNum * GetExchangeRateMulti());
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update102, null);

                    IsShowPettyReward();
                }


                // The 50 coins are granted on the first call whether or not the gift switch is on.
                AddGoldNumber(50);
            }

        }


        private static int ShowStatementViewCount = 0;
        public static void ShowStatementView()
        {
            // Counted per session, so only the first call after launch does anything.
            if (ShowStatementViewCount > 0)
            {
                return;
            }
            if (IsGiftSwitch() == false)
                return;
            // With StatementSwitch 0, the view is not opened; HallManager's tip counter is bumped
            // instead, and the call still counts as used.
            if (ConfigSystem.GetCommonConf().StatementSwitch == 0)
            {
                SingletonUnity<HallManager>.Instance.openTipsTimes++;
                ShowStatementViewCount++;
                return;
            }

            ShowStatementViewCount++;
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.StatementViewUI_Open, null);
        }

        public static void IsShowPettyReward()
        {
            if (IsGiftSwitch() == false)
                return;
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PettyAwardUI_Open, null);

        }


        public static bool IsShowOpenGameUI()
        {
            var conf = ConfigSystem.GetConfig<Makeup>();
            // Uses the last Makeup row's levels_need as the cap; a level above it returns false.
            var maxId = conf[conf.Count - 1].levels_need;
            if (GetLevel() > maxId)
            {
                return false;
            }


            return true;
        }

        public static void sendHighRevenueToAF()
        {
            
        }
       
        #region dresia

        public static long GetCurrentTimestamp()
        {
            // Seconds since the Unix epoch from the device's UTC clock, unlike GetNowTime, which
            // asks DateTimeManager.
            DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            TimeSpan timeSpan = DateTime.UtcNow - epochStart;

            return (long)timeSpan.TotalSeconds;
        }

        public static bool IsConnect()
        {
            return NetChecker.Instance.GetConnectionStatus() == ConnectionStatus.Connected;
        }

        public static void AdOverEvent(int type) 
        {
            var req = new RespAdEventData();
            req.type = type; 
            NetKit.Instance.Post<RespAdEventData>("event/adWatchOver", req, null);
        }

        public static void AdOverRevenueEvent(int type,float revenue)
        {
            var req = new RespAdRevenueEventData();
            req.type = type;
            req.revenue = revenue;
            NetKit.Instance.Post<RespAdRevenueEventData>("event/adRevenue", req, (response) => { Debug.Log($"[Max] adRevenue  ------IsSuccess-- {response.IsSuccess} "); });
        }

        public static void PlayGameTimeEvent(int gameType, Action action = null)
        {
           
            // Takes the seconds persisted under "game_times". With zero, the action runs at once
            // and nothing is posted.
            m_gameTimes = GetPlayGameTimes();
            if (m_gameTimes == 0)
            {
                action?.Invoke();
                return;
            }
            var req = new RespGameTimeEventData();
            req.type = gameType;
            req.second = m_gameTimes;
            // The counter is zeroed and persisted before the post, so seconds are not re-sent even
            // if the request fails. The action runs in the response callback whatever the result.
            m_gameTimes = 0;
            PlayerPrefs.SetInt("game_times", m_gameTimes);
            NetKit.Instance.Post<RespGameTimeEventData>("event/gameTime", req, (response) => { action?.Invoke(); });
        }


        private static int m_gameTimes = 0;

        //游戏计时
        public static void SetGameTimes()
        {
            // Adds one second to the in-memory counter and writes it to "game_times", the key that
            // PlayGameTimeEvent reads and clears.
            m_gameTimes += 1;
            PlayerPrefs.SetInt("game_times", m_gameTimes);
        }

        public static int GetPlayGameTimes()
        {
            return PlayerPrefs.GetInt("game_times", 0);
        }



        private static bool isCanCloseResultView = false;

        public static bool GetCloseResult()
        {
            // Being offline only shows a tip; the stored flag is returned either way.
            if (!IsConnect())
            {
                ShowTips("no_network",true);
            }
            return isCanCloseResultView;
        }

        public static void SetCloseResult(bool isCan)
        {
            isCanCloseResultView = isCan;
        }

        // 获取游戏配置
        public static void RequestGameConfig()
        {


            // On success, conf_num is saved to PlayerPrefs and the static field. In every
            // response, the close-result flag is set and the pay-loading UI is closed, so a failed
            // request still unblocks the result view.
            NetKit.Instance.Post<ResGameConfigData>("game/regulate", null, (response) => {

                if (response.IsSuccess)
                {
                    Debug.Log($"RequestGameConfig==== {response.Data.conf_num}");
                    PlayerPrefs.SetInt("game_conf_num", response.Data.conf_num);
                    conf_num = response.Data.conf_num;
                }
                isCanCloseResultView = true;
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close, null);

            });
        }


        public static int conf_num = 1;



        public static bool IsAdModelOfPay()
        {
            // Enwp == 1 switches off the ad model of pay, which makes GetEventName use the Max pay
            // event name.
            if (GetLoginModel().Enwp == 1)
                return false;

            return true;
        }

        public static string GetEventName() 
        {
            var name = ADEventTrack.Event;
            if (!IsAdModelOfPay())
            {
                name = ADEventTrack.MaxPayEvent;
            }
            return name;
        }
        #endregion

        public static List<int> makeupLevels = new List<int>();


        public static void SetLevelsList()
        {
            var conf = ConfigSystem.GetConfig<Makeup>();
            for (int i = 0; i < conf.Count; i++)
            {
                makeupLevels.Add(conf[i].levels_need);
            }
        }


        public static bool IsShowLevelTips()
        {
            // The milestone levels are rebuilt from the Makeup config on each call.
            SetLevelsList();
            bool isShowTips = false;
            for (int i = 0; i < GameHelper.makeupLevels.Count; i++)
            {
                // Returns true only with the gift switch on and the current level equal to one of
                // the Makeup levels_need values.
                if (GameHelper.IsGiftSwitch())
                {
                    if (GameHelper.GetLevel() == GameHelper.makeupLevels[i])
                    {
                      
                        isShowTips = true;
                    }
                }
                else
                {
                   
                        isShowTips = false;
                    
                }
            }

            return isShowTips;
        }



        public static long getNowTimeByMillisecond()
        {
            return BaseInterfaceManager<DateTimeManager>.Instance.GetCurrTimesTampByMillisecond();
        }


        public static void OpenEmail()
        {
            // The recipient comes from the common config and stays empty when there is none.
            // Subject and body are percent-escaped for the mailto URI.
            string email = "";
            var conf = GameHelper.GetCommonModel();
            if (conf != null )
            {
                email = conf.contactUs;
            }

            // 构造邮件客户端 URI 格式
            string subject = Uri.EscapeDataString("Contact Us");
            string body = Uri.EscapeDataString($"My UID is [ {GetUID()} ]\n" );
            string mailtoUri = $"mailto:{email}?subject={subject}&body={body}";

            // A thrown exception skips the tip and is swallowed, so the caller never sees a
            // failure.
            try
            {
                 OpenBrowser.OpenURL(mailtoUri);
                 GameHelper.ShowTips("try_send", true);
            }
            catch (System.Exception)
            {
            }
        }

        /// <param name="type">0 小礼包  1 大礼包  2 草稿翻卡</param>
        public static int[] GetRewardBoost(int type)
        {

            // Uses the same tier count and balance row as GetRewardValue, but returns the tier's
            // whole Boost array instead of drawing from it. It returns null when no row matches or
            // the type is not 0–2.
            int index = 1;
            for (int i = 0; i < DataMgr.MakeupTaskHistory.Value.Count; i++)
            {
                if (DataMgr.MakeupTaskHistory.Value[i].status == MakeupTaskStatus.Inline)
                {
                    index++;
                }
            }
            if (index > 3)
            {
                index = 3;
            }

            int index1 = GetValueIndex(index);
            if (index1 != -1)
            {
                if (type == 0)
                {
                    return GetBoost(ConfigSystem.GetConfig<SmallrewardNum>()[index1], index);
                }
                else if (type == 1)
                {
                    return GetBoost(ConfigSystem.GetConfig<LargerewardNum>()[index1], index);
                }
                else if (type == 2)
                {
                    return GetBoost(ConfigSystem.GetConfig<RewardNum>()[index1], index);
                }
            }


            return null;
        }

        /// <summary>
        /// Returns Boost_1, Boost_2 or Boost_3 for levels 1–3, and null for any other level.
        /// </summary>
        static int[] GetBoost(SmallrewardNum rewardNumVo, int level)
        {
            int[] typeArr = null;
            switch (level)
            {
                case 1:
                    typeArr = rewardNumVo.Boost_1;
                    break;
                case 2:
                    typeArr = rewardNumVo.Boost_2;
                    break;
                case 3:
                    typeArr = rewardNumVo.Boost_3;
                    break;
            }


            return typeArr;
        }

        static int[] GetBoost(LargerewardNum rewardNumVo, int level)
        {
            int[] typeArr = null;
            switch (level)
            {
                case 1:
                    typeArr = rewardNumVo.Boost_1;
                    break;
                case 2:
                    typeArr = rewardNumVo.Boost_2;
                    break;
                case 3:
                    typeArr = rewardNumVo.Boost_3;
                    break;
            }


            return typeArr;
        }
        static int[] GetBoost(RewardNum rewardNumVo, int level)
        {
            int[] typeArr = null;
            switch (level)
            {
                case 1:
                    typeArr = rewardNumVo.Boost_1;
                    break;
                case 2:
                    typeArr = rewardNumVo.Boost_2;
                    break;
                case 3:
                    typeArr = rewardNumVo.Boost_3;
                    break;
            }


            return typeArr;
        }

        public static string GetBackgroundName(int id)
        {

            // Linear search by id; an unknown id gets the first row's name, so the table must not
            // be empty.
            List<BackgroundImage> backgroundImages = ConfigSystem.GetConfig<BackgroundImage>();
            for (int i = 0; i < backgroundImages.Count; i++)
            {
                if (backgroundImages[i].id == id)
                {

                    return backgroundImages[i].Name;
                }
            }
            return backgroundImages[0].Name;
        }



        public static bool isAutoPop = false;

        /// <summary>
        /// 检查并重置VIP状态
        /// </summary>
        public static void CheckVipExpiration()
        {
            // A level above 0 with an expiry of 0 is treated as a VIP that never expires.
            long expireTime = DataMgr.VipExpirationTime.Value;

            if (DataMgr.VipLevel.Value > 0 && expireTime > 0)
            {

                // Once the UTC Unix time reaches the expiry, the level drops to −1 and the expiry
                // is cleared. Later checks then skip this branch.
                if (DateTimeOffset.UtcNow.ToUnixTimeSeconds() >= expireTime)
                {
                    DataMgr.VipLevel.Value = -1; // 重置为非VIP
                    DataMgr.VipExpirationTime.Value = 0; // 清除时效
                    Debug.Log("VIP has expired");
                }
            }
        }



        //转方法检查礼包
        public static event Action ShowTurn;
        public static void ShowPaidPack()
        {
            // With a TurnOffPackRate percent chance, the first offer not yet owned is opened, in
            // order: lucky pack, three-day gift, battle pass (view and unlock), then slot. When
            // all are owned, or the roll fails, CallShowTurn runs instead.
            if (UnityEngine.Random.Range(0, 100) < GetCommonModel().TurnOffPackRate)
            {
                if (!SaveData.GetSaveObject().is_get_packreward)
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LuckyPackUI_Open, null);
                }
                else if (!SaveData.GetSaveObject().is_get_ThreeDaysGift)
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ThreeDaysGiftUI_Open, null);
                }
                else if (!SaveData.GetSaveObject().is_get_battlepass)
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PassViewUI_Open, null);
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PassunlockUI_Open, null);
                }
                else if (!SaveData.GetSaveObject().have_slot)
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.BuyslotUI_Open, true);
                }
                else
                {
                    CallShowTurn();
                }
            }
            else
            {
                CallShowTurn();
            }

        }

        public static void CallShowTurn()
        {
            // Adds the default handler, invokes every current subscriber once, then clears the
            // event. Outside handlers must subscribe again before each call.
            ShowTurn += ShowTurnOffReward;
            ShowTurn?.Invoke();
            ShowTurn = null;
        }

        public static void ShowTurnOffReward()
        {

            UnityEngine.Debug.Log("chansghidakai");
        }

        /// <summary>
        /// 获取VIP等级
        /// </summary>
        /// <returns></returns>
        public static int GetVipLevel()
        {
            // Checks expiry first, so an expired VIP reads as −1 here.
            CheckVipExpiration();
            return DataMgr.VipLevel.Value;
        }

        /// <summary>
        /// 获取VIP特权
        /// </summary>
        /// <param name="id">特权id</param>
        /// <returns></returns>
        public static bool GetVipPrivilege(int id)
        {

            Debug.Log($"GameHelp -获取VIP特权--GetVipPrivilege-  {id}");
            int level = GetVipLevel();
            if (level <= 0)
            {
                return false;
            }


            // VIP level n reads config row n − 1. The privilege is granted when that row's
            // SubscriptionBenefits2 contains id.
            var config = ConfigSystem.GetConfig<VipClub>()[level - 1];
          

            if (config.SubscriptionBenefits2.Contains(id))
            {
                return true;
            }
            return false;
        }
        #region i18n

        public static string getLanguageByKey(string key)
        {
            var conf = ConfigSystem.GetConfig<LanguageTable>();
           
            // A missing key is logged and returned as the text itself.
            var r = conf.FirstOrDefault(x => x.key == key);
            
            var language = Language.getCurrentLanguage();
            if (r == null)
            {
                Debug.LogError("Language item not found:" + key);
                return key;
            }



            // The current language code is used as a LanguageTable field name by reflection. Codes
            // without a matching field fall back to the en column.
            var field = typeof(LanguageTable).GetField(language);
            if (field != null)
            {

                return field.GetValue(r).ToString();
            }

            return r.en;
        }

        #endregion
        public static string getDesByKey(string key)
        {
            var conf = ConfigSystem.GetConfig<ExchangeDes>();
            var r = conf.FirstOrDefault(d => d.des_key == key);
            if (r == null)
            {
                return "";
            }
            // A missing key gives an empty string. A null text for the language falls back to
            // Mode_1, then to an empty string.
            var mode = GetModelByLanguage(r);
            if (mode == null)
            {
                return r.Mode_1 ?? "";
            }

            var text = mode ?? "";
            if (text != "")
            {
                if (GameHelper.isRDExchangeMode())
                {
                    // In RD exchange mode, the <img1> and <img2> placeholders are swapped for
                    // FairyGUI image tags.
                    text = text.Replace("<img1>", "<img src='ui://o9974uc5qbo98'/>").Replace("<img2>", "<img src='ui://o9974uc5t9w7c3'/>");

                }
            }

            return text;

        }

        private static string GetModelByLanguage(ExchangeDes vo)
        {
            var language = Language.getCurrentLanguage();
            switch (language)
            {
                case "fr":
                    return vo.Mode_FR;
                case "de":
                    return vo.Mode_DE;
                case "es":
                    return vo.Mode_ES;
                case "pt":
                    return vo.Mode_PT;
                case "ja":
                    return vo.Mode_JA;
                case "ko":
                    return vo.Mode_KO;
                case "ru":
                    return vo.Mode_RU;
                case "id":
                    return vo.Mode_ID;
                default:
                    return vo.Mode_1;
            }
        }
        /// <summary>
        /// RD兑换模式（可外部改）
        /// </summary>
        /// <returns>是否是RD兑换模式</returns>
        public static bool isRDExchangeMode()
        {
            // DataMgr.ExchangeModeToggle equal to 1 means RD exchange mode.
            var val = DataMgr.ExchangeModeToggle.Value == 1;
            return val;
        }


        /// <summary>
        /// 根据RD兑换，返回不同格式的货币文本内容(保留两位小数，带千分号)
        /// </summary>
        /// <param name="ch">美元价格标准</param>
        public static string getChString(decimal ch)
        {

            // Only RD mode with the gift switch on converts by the local rate and adds an image
            // tag and pay icon. Otherwise the unconverted amount is formatted with "N".
            if (GameHelper.isRDExchangeMode() && GameHelper.IsGiftSwitch())
            {
                ExchangeRate getExchangeRateVo = GetExchangeRateVo();
                ch = (decimal)getExchangeRateVo.Multi * ch;
                return "<img src='ui://o9974uc5m39de3q'/>" + string.Format("{0}{1:N}", getExchangeRateVo.Payicon, ch);
            }
            else
            {
                return string.Format("{0:N}", ch);
            }
        }

        public static string getTrackEvenName()
        {
            var name = ADEventTrack.Event;

            // For Enwp 1, either the gift switch being off or PayRate being 100 sets
            // MaxPayManager.isIOSPay. Nothing here clears it again, and the flag then picks the
            // event name.
            if (GetLoginModel().Enwp == 1)
            {
                var rate = GetCommonModel().PayRate;

                if (!IsGiftSwitch() || GetCommonModel().PayRate == 100)
                {
                    MaxPayManager.isIOSPay = true;
                }
               name = MaxPayManager.isIOSPay ? ADEventTrack.IOS_Pay_Event : ADEventTrack.MaxPayEvent;
            }

            return name;
        }

        public static void CopyText(string text)
        {
            // Writes to the system clipboard, then shows the "copy_succeed" tip.
            GUIUtility.systemCopyBuffer = text;

            ShowTips("copy_succeed", true);
        }

        public static string GetPriceInt(decimal ch)
        {
            ExchangeRate getExchangeRateVo = GetExchangeRateVo();
            ch = ch * (decimal)getExchangeRateVo.Multi; 
            // Same conversion as Get102Str, but formatted with no decimals.
            return string.Format("{0}{1:N0}", getExchangeRateVo.Payicon, ch);
        }


        public static void InitNewWatchCDList(bool isNew = false) 
        {
            // isNew clears the list. An empty list is then filled with seven zero cooldowns and
            // saved, while a non-empty list is kept as is.
            if (isNew)
            {
                DataMgr.NewWatchCd.Value.Clear();
            }
            if (DataMgr.NewWatchCd.Value.Count == 0)
            {
                for (int i = 0; i < 7; i++)
                {
                    DataMgr.NewWatchCd.Value.Add(0);
                }

                DataMgr.NewWatchCd.Save();
            }
        }

        public static void SetWatchCd(int type)
        {
            var cd = ConfigSystem.GetCommonConf().PiggyPropCD;
            // Type 0 and an empty list are ignored. Otherwise the slot's ready time is the current
            // timestamp plus PiggyPropCD seconds, so type must be below the list's count (7 after
            // initialisation).
            if (type > 0 && DataMgr.NewWatchCd.Value.Count > 0)
            {
                DataMgr.NewWatchCd.Value[type] = (int)GameHelper.GetNowTime() + cd;
                DataMgr.NewWatchCd.Save();
            }
        }

        // 生成唯一的 key
        public static string GenerateUniqueKey(Makeup vo, int index)
        {
            
            // Null or empty code arrays give an empty string.
            if (vo.T_Redeemcode == null || vo.T_Redeemcode.Length == 0)
                return string.Empty;

          
            // An out-of-range index, negative or too large, is clamped to the last code. With
            // three codes, index 5 and index −1 both return element 2.
            int safeIndex = (index >= 0 && index < vo.T_Redeemcode.Length) ? index : vo.T_Redeemcode.Length - 1;

           
            return vo.T_Redeemcode[safeIndex];
        }

        public static string GenerateUniqueKey1(Makeup_2 vo, int index)
        {
            // Same lookup and clamping as GenerateUniqueKey, applied to C_Redeemcode.
            if (vo.C_Redeemcode == null || vo.C_Redeemcode.Length == 0)
                return string.Empty;

            int safeIndex = (index >= 0 && index < vo.C_Redeemcode.Length) ? index : vo.C_Redeemcode.Length - 1;

            return vo.C_Redeemcode[safeIndex];
        }


    }
}

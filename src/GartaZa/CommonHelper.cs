/*
 * Static helpers for a Unity game: weighted and plain random picks, a countdown-string formatter
 * in two identical copies, FairyGUI fade tweens and click throttling, a daily reset of ad-watch
 * counters kept in PlayerPrefs, and a DOTween count-up for currency text. The click guard keeps a
 * single static clickTime shared by every button set up through InitGButton, so a click on one
 * button throttles all of them. The random helpers use UnityEngine.Random, except RandomSortList,
 * which creates its own System.Random.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Policy;
using System.Text;
using DG.Tweening;
using FairyGUI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;

namespace GartaZa
{
    public static class CommonHelper
    {
        /// <summary>
        /// Sums the weights as a float, draws in that range and returns the first index whose
        /// running sum exceeds the draw. For example, {1,3} gives a total of 4, and a draw of 2.5
        /// passes 1 and then 4, so the result is index 1. An empty or all-zero list returns -1, and
        /// so does a draw equal to the total, which Unity's float Range can produce.
        /// </summary>
        public static int GetIndexByChanceList(int[] chanceList)
        {
            var totalWeight = 0f;

            for (var i = 0; i < chanceList.Length; i++)
            {
                totalWeight += chanceList[i];
            }

            var randomValue = UnityEngine.Random.Range(0, totalWeight);

            var cumulativeWeight = 0f;
            for (var i = 0; i < chanceList.Length; i++)
            {
                var chance = chanceList[i];
                cumulativeWeight += chance;
                if (randomValue < cumulativeWeight)
                {
                    return i;
                }
            }

            return -1;
        }

        public static bool GetBoolByChance(float chance)
        {

            // Unity's float Range includes both ends, so a chance of 1 is always true, and a
            // chance of 0 is true only when the draw is exactly 0.
            if (UnityEngine.Random.Range(0f, 1f) <= chance) { return true; }

            return false;
        }

        public static void SetActive(this Component component, bool isActive)
        {
            component.gameObject.SetActive(isActive);
        }
        
        public static string GetAppSavePath()
        {
            return Application.persistentDataPath;
        }

        public static GTweener FadeIn(GObject obj, float duration = 0.3f, float delay = 0f)
        {
            if (obj != null)
            {
                // Starts from half opacity rather than zero, so the fade-in begins half visible. A
                // null object returns null, so callers must check before chaining.
                obj.alpha = 0.5f;
                return obj.TweenFade(1, duration).SetDelay(delay);
            }

            return null;
        }

        public static GTweener FadeOut(GObject obj, float duration = 0.3f, float delay = 0f)
        {
            if (obj != null)
            {
                obj.alpha = 1f;
                return obj.TweenFade(0, duration).SetDelay(delay);
            }

            return null;
        }
        
        static float clickTime;

        /// <summary>
        /// Allows a click only once scaled Time.time has reached clickTime, and a rejected click
        /// moves clickTime to 0.1s ahead. Example: a click allowed at 1.0 sets clickTime to 1.3. A
        /// click at 1.2 is rejected and sets it to 1.3 again, and a click at 1.31 is allowed.
        /// </summary>
        public static bool IsClickNoQuick()
        {
            if (Time.time < clickTime)
            {
                clickTime = Time.time + 0.1f;
                return false;
            }
            clickTime = Time.time + 0.3f;
            return true;
        }

        public static void InitGButton(GObject button, Action action, bool isNetworkCheck = false,
            bool isQuickClickCheck = true)
        {
            // onClick.Set replaces any earlier listener on this button instead of adding another;
            // a null button does nothing.
            button?.onClick.Set(() =>
            {
                if (isQuickClickCheck && !IsClickNoQuick())
                {
                    return;
                }

                action?.Invoke();
            });
        }

        public static System.Collections.Generic .Dictionary<int, int> activeTimes = new System.Collections.Generic .Dictionary
            <int, int>();

        public static System.Collections.Generic.Dictionary<int, int> activeTimes_saveingpot = new System.Collections.Generic .Dictionary<int,
            int>();
        /// <summary>
        /// Builds the text from the seconds outward by inserting at the front, after clamping
        /// negatives to 0. Second returns the raw count, and Minute returns unwrapped minutes with
        /// two-digit seconds (125 gives "2:05"). Hour returns HH:MM:SS with hours not wrapped at 24
        /// (3725 gives "01:02:05"). Day prefixes the day count and label (90061 gives "1 Days
        /// 01:01:01"). Any other CountDownType value returns only the two-digit seconds.
        /// </summary>
        public static string TimeFormat(int second, CountDownType countDownType = CountDownType.Second, string dayFormat = "")
        {
            var sb = new StringBuilder();
            if (second < 0)
            {
                second = 0;
            }

            if (countDownType == CountDownType.Second)
            {
                sb.Append(second);
                return sb.ToString();
            }

            int sec;
            if (second >= 60)
            {
                sec = second % 60;
            }
            else
            {
                sec = second;
            }

            sb.Append(sec);
            if (sec < 10)
            {
                // Inserting the int 0 puts the character '0' in front, which pads single digits to
                // two.
                sb.Insert(0, 0);
            }

            var min = second / 60;
            if (countDownType == CountDownType.Minute)
            {
                sb.Insert(0, ":");
                sb.Insert(0, min);
                return sb.ToString();
            }

            var hour = min / 60;
            if (countDownType == CountDownType.Hour)
            {
                if (min >= 60)
                {
                    min %= 60;
                }

                sb.Insert(0, ":");
                sb.Insert(0, min);
                if (min < 10)
                {
                    sb.Insert(0, 0);
                }

                sb.Insert(0, ":");
                sb.Insert(0, hour);
                if (hour < 10)
                {
                    sb.Insert(0, 0);
                }

                return sb.ToString();
            }


            // hour is still the unwrapped total here; only the Day branch wraps it into 0 to 23
            // after computing the day count.
            var day = hour / 24;
            if (countDownType == CountDownType.Day)
            {
                if (min >= 60)
                {
                    min %= 60;
                }

                sb.Insert(0, ":");
                sb.Insert(0, min);
                if (min < 10)
                {
                    sb.Insert(0, 0);
                }

                if (hour >= 24)
                {
                    hour %= 24;
                }

                sb.Insert(0, ":");
                sb.Insert(0, hour);
                if (hour < 10)
                {
                    sb.Insert(0, 0);
                }
                if (string.IsNullOrEmpty(dayFormat))
                {
                    dayFormat = "Days";
                }
                sb.Insert(0, " " + dayFormat + " ");
                
                sb.Insert(0, day);
            }

            return sb.ToString();
        }
        
        /// <summary>
        /// Runs the same steps as TimeFormat line for line and gives the same output, so a change
        /// to one should be mirrored in the other.
        /// </summary>
        public static string FormatTime(int second, CountDownType countDownType = CountDownType.Second, string dayFormat = "")
        {
            var sb = new StringBuilder();
            if (second < 0) 
            {
                second = 0;
            }
            if (countDownType == CountDownType.Second) 
            {
                sb.Append(second);
                return sb.ToString();
            }
            
            int sec;
            if (second >= 60) 
            {
                sec = second % 60;
            }
            else 
            {
                 sec = second;
            }
            
            sb.Append(sec);
            if (sec < 10) 
            {
                sb.Insert(0, 0);
            }
            
            var min = second / 60;
            if (countDownType == CountDownType.Minute) 
            {
                sb.Insert(0, ":");
                sb.Insert(0, min);
                return sb.ToString();
            }

            var hour = min / 60;
            if (countDownType == CountDownType.Hour) 
            {
                if (min >= 60) 
                {
                   min %= 60;
                }
                sb.Insert(0, ":");
                sb.Insert(0, min);
                if (min < 10) 
                {
                    sb.Insert(0, 0);
                }
                
                sb.Insert(0, ":");
                sb.Insert(0, hour);
                if (hour < 10)
                {
                    sb.Insert(0, 0);
                }
                return sb.ToString();
            }
            
            
            var day = hour / 24;
            if (countDownType == CountDownType.Day) 
            {
                if (min >= 60) 
                {
                    min %= 60;
                }
                sb.Insert(0, ":");
                sb.Insert(0, min);
                if (min < 10) 
                {
                    sb.Insert(0, 0);
                }
                
                if (hour >= 24) 
                {
                    hour %= 24;
                }
                sb.Insert(0, ":");
                sb.Insert(0, hour);
                if (hour < 10)
                {
                    sb.Insert(0, 0);
                }
                if (string.IsNullOrEmpty(dayFormat))
                {
                    dayFormat = "Days";
                }
                sb.Insert(0, " " + dayFormat + " ");
                
                sb.Insert(0, day);
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Swaps each position with a randomly chosen index anywhere in the list, shuffling the
        /// caller's list in place.
        /// </summary>
        public static void RandomSortList<T>(List<T> list)
        {
            System.Random numRandom = new System.Random();
            for (int i = 0; i < list.Count; i++)
            {
                int index = numRandom.Next(list.Count);
                T tmp = list[index];
                list[index] = list[i];
                list[i] = tmp;
            }
        }

        public static int RandomInt(this IList<int> array)
        {
            // Reads the first two elements as a min and max with the max excluded, so it throws
            // when there are fewer than two elements.
            return UnityEngine.Random.Range(array[0], array[1]);
        }

        /// <summary>
        /// Null gives 0, and two elements give a draw from the first up to but not including the
        /// second. Any other length returns the first element, and an empty array throws.
        /// </summary>
        public static int RandomRange(int[] range)
        {
            if (range == null)
            {
                return 0;
            }

            if (range.Length == 2)
            {
                return RandomRange(range[0], range[1]);
            }
            else
            {
                return range[0];
            }
        }

        public static int RandomRange(int begin, int end)
        {
            return UnityEngine.Random.Range(begin, end);
        }

        public static float RandomRange(float begin, float end)
        {
            return UnityEngine.Random.Range(begin, end);
        }

        /// <summary>
        /// Draws an int in [0,total) and returns the first key, in dictionary enumeration order,
        /// whose running sum exceeds the draw. For example, {A:1,B:2} with a draw of 1 skips A,
        /// since 1&lt;1 is false, and returns B. An empty or all-zero dictionary gives default(T).
        /// </summary>
        public static T RandomWeight<T>(Dictionary<T, int> weightDic)
        {
            var totalWeight = 0;
            foreach (var info in weightDic)
            {
                totalWeight += info.Value;
            }

            var ran = UnityEngine.Random.Range(0, totalWeight);

            var cur = 0;
            foreach (var item in weightDic)
            {
                cur += item.Value;
                if (ran < cur) return item.Key;
            }

            return default(T);
        }
        

        public static int RandomWeight(List<int> weightArray)
        {
            var ran = 0f;
            for (int i = 0; i < weightArray.Count; i++)
            {
                ran += weightArray[i];
            }
            var randomNum = UnityEngine.Random.Range(0f, ran);
            // The float draw can equal the total, and that case is mapped to the last index. An
            // all-zero list therefore returns its last index, and an empty list returns Count-1,
            // which is -1.
            if (randomNum >= ran)
            {
                return weightArray.Count - 1;
            }

            var cur = 0f;
            for (int i = 0; i < weightArray.Count; i++)
            {
                cur += weightArray[i];
                if (randomNum < cur) return i;
            }
            return -1;
        }

        public static int RandomRangeIncludeEnd(int[] range)
        {
            if (range == null)
            {
                return 0;
            }

            if (range.Length == 2)
            {
                // Adding 1 to the exclusive upper bound makes it inclusive, so {3,5} can return 3,
                // 4 or 5.
                return RandomRange(range[0], range[1] + 1);
            }
            else
            {
                return range[0];
            }
        }

        public static bool IsToday(long timestamp)
        {
            DateTimeOffset dateTimeOffset = DateTimeOffset.FromUnixTimeSeconds(timestamp);
            // Converting to device-local time before comparing with DateTime.Today makes "today"
            // follow the device's time zone.
            dateTimeOffset = dateTimeOffset.ToLocalTime();
            DateTime dateTime = dateTimeOffset.DateTime;
            DateTime todayDate = DateTime.Today;
            return dateTime.Date == todayDate;
        }

        /// <summary>
        /// The first call only records today's date string under "task_ad_times". A later call on a
        /// different date resets VideoWatchCount and ad_task_record and stores the new date. The
        /// check compares culture-formatted strings, so a culture change between runs also counts
        /// as a new day.
        /// </summary>
        public static void CheckAdTimes()
        {
            DateTime currentDate = DateTime.Today; //当前天

            var recordDate = PlayerPrefs.GetString("task_ad_times");
            if (string.IsNullOrEmpty(recordDate))
            {
                PlayerPrefs.SetString("task_ad_times", currentDate.ToString());
            }
            else
            {
                if (recordDate != currentDate.ToString())
                {
                    DataMgr.VideoWatchCount.Value = 0;
                    SaveData.GetSaveObject().ad_task_record=new List<int>();
                    PlayerPrefs.SetString("task_ad_times", currentDate.ToString());
                }
            }
        }
        
        /// <summary>
        /// Animates the label from (stored value - coin) up to the stored value, so it expects
        /// DataMgr to already include coin. id 102 reads Ticket and formats with Get102Str; any
        /// other id reads Coin and formats with Get101Str. On completion the Coin branch sets the
        /// text from Coin.Value again, so the label ends at the exact decimal rather than the last
        /// float step.
        /// </summary>
        public static void ShowNumAnim(GTextField text_gold, decimal coin, int id =102, float time = 1)
        {
            var currentValue = id == 102 ? DataMgr.Ticket.Value : DataMgr.Coin.Value;
            var initFloat = (float)(currentValue - coin) ; // 设置初始数值
            var targetFloat = (float)(currentValue); // 设置目标数值
            if (id == 102)
            {
                DOVirtual.Float(initFloat, targetFloat, time, value =>
                {
                    text_gold.text = GameHelper.Get102Str((decimal)value)??"";
                }); 
            }
            else
            {
                DOVirtual.Float(initFloat, targetFloat, time, value =>
                {
                    text_gold.text = GameHelper.Get101Str((decimal)value)??"";
                }).OnComplete(() =>
                {
                   text_gold.text = GameHelper.Get101Str(DataMgr.Coin.Value)??"";
                });
                
            }
        }
    }
}

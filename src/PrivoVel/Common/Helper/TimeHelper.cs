/*
 * Formats a Unix timestamp in seconds as "yyyy-MM-dd HH:mm:ss" in local or UTC time, and formats a
 * duration in seconds as compact hour, minute and second text.
 */
using System;

namespace PrivoVel.Common.Helper
{
    /// <summary>
    /// 提供时间戳转换和格式化的辅助类
    /// </summary>
    public static class TimeHelper
    {
        /// <summary>
        /// 将Unix时间戳转换为当地时间
        /// </summary>
        /// <param name="timestamp">Unix 时间戳（以秒为单位）</param>
        /// <returns>转换后的本地时间的字符串表示</returns>
        public static string ConvertToLocalTime(long timestamp)
        {
            // 将Unix时间戳转换为DateTime
            DateTime utcTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // ToLocalTime applies the machine's time zone to the UTC result, so 0 gives 1970-01-01
            // 08:00:00 in UTC+8; negative timestamps give dates before 1970.
            DateTime localTime = utcTime.AddSeconds(timestamp).ToLocalTime();

            // 返回格式化的时间字符串
            return localTime.ToString("yyyy-MM-dd HH:mm:ss");
        }
        
        /// <summary>
        /// 将Unix时间戳转换为UTC时间
        /// </summary>
        /// <param name="timestamp">Unix 时间戳（以秒为单位）</param>
        /// <returns>转换后的UTC时间的字符串表示</returns> 
        public static string ConvertToUTCTime(long timestamp)
        {
            // 将Unix时间戳转换为DateTime
            DateTime utcTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // 返回格式化的时间字符串
            return utcTime.AddSeconds(timestamp).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 将时间(秒)转换为 "xh xm xs" 格式
        /// </summary>
        /// <param name="totalSeconds"> 时间(秒)</param>
        public static string FormatTime(int totalSeconds)
        {
            // Negative input also takes this branch and is returned as it is, so -5 gives "-5s".
            if (totalSeconds < 60)
            {
                return $"{totalSeconds}s";
            }
            else if (totalSeconds < 3600)
            {
                int minutes = totalSeconds / 60;
                int seconds = totalSeconds % 60;
                return $"{minutes}m {seconds}s";
            }
            else
            {
                // For 3725: 3725/3600 is 1, (3725%3600)/60 is 2 and 3725%60 is 5, giving "1h 2m
                // 5s". Hours are not capped at 24, and zero parts still print, so 3600 gives "1h
                // 0m 0s".
                int hours = totalSeconds / 3600;
                int minutes = (totalSeconds % 3600) / 60;
                int seconds = totalSeconds % 60;
                return $"{hours}h {minutes}m {seconds}s";
            }
        }

    }
}

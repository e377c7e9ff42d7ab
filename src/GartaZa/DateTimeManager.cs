using System;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 时间管理器
    /// Keeps the current time as an anchor (Unix milliseconds) plus the engine's real time passed
    /// since the anchor was set. The anchor is the device clock at first use and the server time
    /// once the login reply sets it (SetServerCurrTimestamp, Unix seconds), so every reading
    /// after login follows the server's clock.
    /// </summary>
    public sealed class DateTimeManager : BaseInterfaceManager<DateTimeManager>
    {
        private long anchorMilliseconds;

        private double anchorRealtime;

        protected override void New()
        {
            base.New();
            SetAnchor(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        }

        /// <summary>
        /// 设置服务器时间 (Unix seconds)
        /// </summary>
        public void SetServerCurrTimestamp(long serverTimestamp)
        {
            SetAnchor(serverTimestamp * 1000L);
        }

        /// <summary>
        /// 当前服务器时间戳 (Unix milliseconds)
        /// </summary>
        public long GetServerCurrTimestamp()
        {
            return GetCurrTimesTampByMillisecond();
        }

        /// <summary>
        /// 当前时间戳 (Unix seconds)
        /// </summary>
        public long GetCurrTimestamp()
        {
            return GetCurrTimesTampByMillisecond() / 1000L;
        }

        /// <summary>
        /// 当前时间戳 (Unix milliseconds)
        /// </summary>
        public long GetCurrTimesTampByMillisecond()
        {
            return anchorMilliseconds + (long)((Time.realtimeSinceStartupAsDouble - anchorRealtime) * 1000.0);
        }

        /// <summary>
        /// 当前本地时间
        /// </summary>
        public DateTime GetCurrDateTime()
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(GetCurrTimesTampByMillisecond()).LocalDateTime;
        }

        private void SetAnchor(long milliseconds)
        {
            anchorMilliseconds = milliseconds;
            anchorRealtime = Time.realtimeSinceStartupAsDouble;
        }
    }
}

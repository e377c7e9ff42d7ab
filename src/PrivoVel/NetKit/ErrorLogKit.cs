/*
 * Deduplicates client log entries and forwards each new one to the server's debug-log endpoint.
 * Send is the entry point: it drops everything once Init has turned logging off, hashes the
 * message and stack trace with MD5, and records the hash in a bucket for the current minute in
 * _statusDic, so an identical entry is posted at most once per calendar minute. SendDebugToServer
 * is a shortcut for the "debug" level. SendLogToServer builds the payload from the login state,
 * device info and network reachability and posts it with withToken set to false.
 */
using PrivoVel.NetKit;
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace PrivoVel.NetKit
{
    public static class ErrorLogKit
    {
        /// <summary>
        /// Defaults to true, so Send already works before Init is called.
        /// </summary>
        private static bool _isErrorLoggingEnabled = true;
        public static void Init(bool isErrorLoggingEnabled)
        {
            _isErrorLoggingEnabled = isErrorLoggingEnabled;
        }

        /// <summary>
        /// Maps a minute key in yyyy_MM_dd_HH_mm form to the hashes already sent in that minute;
        /// this file only ever adds entries and never removes a bucket.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, bool>> _statusDic = new();


        /// <summary>
        /// 日志工具收集并上传log
        /// 参数：
        /// level：  Debug、info、warn、error
        /// message：错误信息
        /// stackTrace：堆栈
        /// </summary>
        public static void Send(string level, string message, string stackTrace, string attribution = "organic")
        {
            if (!_isErrorLoggingEnabled) return;

            // Uses local device time, so identical entries at 10:59:59 and 11:00:00 fall into
            // different buckets and both get sent.
            DateTime dt = DateTime.Now;
            string minute = dt.ToString("yyyy_MM_dd_HH_mm");
            // Level and attribution are not part of the hash, so the same message and stack trace
            // sent at another level in the same minute still count as a duplicate.
            string logID = MD5Helper.GetStringMD5(message + stackTrace);

            if (!_statusDic.ContainsKey(minute))
            {
                _statusDic.Add(minute, new Dictionary<string, bool>());
            }
            if (_statusDic[minute].ContainsKey(logID))
            {
                return;
            }
            _statusDic[minute].Add(logID, true);

            // No callback is passed here, so the outcome of the post is ignored.
            SendLogToServer(level, message, stackTrace, attribution);
        }


        /// <summary>
        /// 发送信息至服务器专供调试
        /// </summary>
        /// <param name="error"></param>
        /// <param name="stackTrace"></param>
        public static void SendDebugToServer(string error, string stackTrace = "")
        {
            Send("debug", error, stackTrace);
        }

        private static void SendLogToServer(string level, string message, string stackTrace, string attribution, UnityAction<bool> callback = null)
        {
            RespDebugData data = new RespDebugData
            {
                Channel = attribution,
                Uid = LoginKit.Instance.LoginModel?.Uid ?? -1,
                Device = SystemInfo.deviceModel,
                OSVer = SystemInfo.operatingSystem,
                Network = GetNetworkType(),
                DeviceID = DeviceHelper.GetDeviceID("TestUser001"),
                PackName = Application.identifier,
                Version = Application.version,
                Level = level,
                Message = message,
                Stacktrace = stackTrace,
            };

            // The final false is withToken, so the log is posted without attaching a token.
            NetKit.Instance.Post<RespDebugData>("event/cliDebugLog", data, (response) =>
            {
                callback?.Invoke(response.IsSuccess);
            }, false);
        }


        private static string GetNetworkType()
        {
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    return "Mobile Data";

                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    return "Wi-Fi";

                // This case also catches NotReachable, so any state other than the two named ones
                // is reported as "Not Connected".
                default:
                    return "Not Connected";
            }
        }

    }
}

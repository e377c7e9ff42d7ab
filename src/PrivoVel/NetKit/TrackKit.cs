/*
 * Sends analytics counters and one-shot login-funnel events to the server. Counter events are
 * checked against TrackEvent and TrackProperty, then posted, or queued while LoginKit reports no
 * successful login. LoginKit drains that queue through NoSentTrackProcessing after login. Funnel
 * events are sent whatever the login state, each type at most once per run, and share a trace ID
 * set by the Bootstrap event. All of this state is static and shared across the process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrivoVel.Common;
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using UnityEngine;

namespace PrivoVel.NetKit
{
    public static class TrackKit
    {
        private static string _traceID;
        /// <summary>
        /// Funnel types already sent; entries are only ever added with the value true.
        /// </summary>
        private static readonly Dictionary<string, bool> _statusDic = new();
        private static readonly Queue<TrackData> _waitLoginSuccessTrackQueue = new();
        
        private static readonly Dictionary<LoginFunnelEventType, string> _loginFunnelEventMap = new Dictionary<LoginFunnelEventType, string>
        {
            { LoginFunnelEventType.Bootstrap, "bootstrap" },
            { LoginFunnelEventType.AfSend, "afSend" },
            { LoginFunnelEventType.AfRecv, "afRecv" },
            { LoginFunnelEventType.LoginSend, "loginSend" },
            { LoginFunnelEventType.LoginRecv, "loginRecv" },
            { LoginFunnelEventType.LoadBegin, "loadBegin" },
            { LoginFunnelEventType.LoadFinish, "loadFinish" },
            { LoginFunnelEventType.EnterButtonShow, "enterButtonShow" },
            { LoginFunnelEventType.EnterButtonClick, "enterButtonClick" },
            { LoginFunnelEventType.EnterHall, "enterHall" }
        };

        /// <summary>
        /// The callback fires only for posted events; queued ones are resent later without it.
        /// </summary>
        private static void PostTrack(TrackData trackData, Action<bool, TrackData> callback = null)
        {
            // 如果还没有登录成功，延迟发送
            if (!LoginKit.Instance.LoginSuccess)
            {
                _waitLoginSuccessTrackQueue.Enqueue(trackData);
            }
            else
            {
                NetKit.Instance.Post<TrackData>("/event/incrN", trackData, response =>
                {
                    callback?.Invoke(response.IsSuccess, response.Data);
                });
            }
        }

        public static IEnumerator NoSentTrackProcessing()
        {
            // Sends one event per second. This runs after LoginSuccess is true, so each dequeued
            // item is posted rather than queued again.
            while (_waitLoginSuccessTrackQueue.Count > 0)
            {
                var trackData = _waitLoginSuccessTrackQueue.Dequeue();
                PostTrack(trackData);
                yield return new WaitForSeconds(1);
            }
            _waitLoginSuccessTrackQueue.Clear();
        }

        public static void SendEvent(string @event, string property = "", int n = 1)
        {
            if (!TrackEvent.Contains(@event))
            {
                Log.NetKit.Warning("Not found event key: " + @event, true);
                return;
            }
            
            // The property must also be registered, exactly or by prefix, or the event is dropped
            // with a warning.
            if (!TrackProperty.Contains(property))
            {
                Log.NetKit.Warning("Not found property key: " + property, true);
                return;
            }
            var trackData = new TrackData
            {
                Event = @event,
                Property = property,
                N = n
            };
            Log.NetKit.Info($"Sending track {trackData.Event} | {trackData.Property} | {trackData.N}", true);
            PostTrack(trackData);
        }
        
        /// <summary>
        /// 发送登陆漏斗打点信息
        /// </summary>
        /// <param name="loginFunnelEventType">登陆漏斗打点类型</param>
        /// <param name="message">发送上报的信息</param>
        /// <exception cref="ArgumentOutOfRangeException">无效类型异常</exception>
        public static void TrackLoginFunnel(LoginFunnelEventType loginFunnelEventType, string message = "") {
            // Throws for any enum value that has no entry in the map.
            if (!_loginFunnelEventMap.TryGetValue(loginFunnelEventType, out var type))
            {
                throw new ArgumentOutOfRangeException(nameof(loginFunnelEventType), loginFunnelEventType, null);
            }
            
            // 发送的信息是否已经存在，若存在则不再发送
            if (_statusDic.TryGetValue(type, out var value))
            {
                if (value)
                {
                    return;
                }
            }
            
            // Reached only when the type is not yet in the dictionary, so Add cannot collide.
            _statusDic.Add(type, true);
            PostFunnelLogin(type, message);
        }

        // CS -> Server
        private static void PostFunnelLogin(string type, string payload)
        {
            // Bootstrap starts a new trace that later funnel events reuse; an event sent before
            // any Bootstrap carries a null trace ID.
            if (type == _loginFunnelEventMap[LoginFunnelEventType.Bootstrap])
            {
                var now = System.DateTime.Now;
                now = now.ToUniversalTime();
                // The trace ID is the UTC tick count minus a fixed offset, written as a decimal
                // string.
                var t1 = now.Ticks - 621355968000000000L;
                _traceID = t1.ToString();
            }
            
            // Uid falls back to -1 while there is no login model, for example for events sent
            // before login returns.
            var data = new RespLoginFunnelData
            {
                Uid = LoginKit.Instance.LoginModel?.Uid ?? -1,
                TraceID = _traceID,
                DeviceID = DeviceHelper.GetDeviceID("TestUser001"),
                PackName = ConfigManager.GameConfig.packageName,
                Version = UnityEngine.Application.version,
                Channel = LoginKit.Instance.Channel,
                Type = type,
                Payload = payload
            };

            // No callback, so the result is ignored.
            NetKit.Instance.Post("event/funnelLogin", data, null, false);
        }
    }
}

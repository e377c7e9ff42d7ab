/*
 * Sends a periodic heartbeat once StartHeartbeat has launched a coroutine, either through the
 * WebSocket service or as an HTTP post, depending on the configured connection mode. The coroutine
 * checks a Unix-seconds deadline, NextHeartbeatTime, once per second. When the app pauses or
 * quits, the seconds left before the next beat are saved to PlayerPrefs through
 * LastRemainingInterval. On resume, and when the coroutine starts, that saved value is turned back
 * into a deadline, so the beat keeps its spacing across backgrounding.
 */
using PrivoVel.Common;
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using PrivoVel.Net;
using System;
using System.Collections;
using UnityEngine;

namespace PrivoVel.NetKit
{
    public class HeartbeatKit : SingletonMonoBehaviour<HeartbeatKit>
    {
        private Coroutine _heartbeatCoroutine;
        private const string HeartbeatForegroundTime = "HeartbeatForegroundTime";
        
        /// <summary>
        /// Seconds between beats, in the same Unix-second unit that Now() returns.
        /// </summary>
        private static int HeartbeatInterval => 60;

        private long _nextHeartbeatTime;
        /// <summary>
        /// Null until first read; after that it caches the PlayerPrefs value so later reads skip
        /// storage.
        /// </summary>
        private int? _lastRemainingInterval;

        /// <summary>
        /// Unity passes true on pause and false on resume; the resume branch rebuilds the deadline
        /// even if StartHeartbeat was never called.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            Log.NetKit.Warning($"OnApplication Pause :{pauseStatus}", true);
            if (pauseStatus)
            {
                SaveRemainingHeartbeatTime();
            }
            else
            {
                RestoreNextHeartbeatTime();
            }
        }

        private void OnApplicationQuit()
        {
            Log.NetKit.Warning("OnApplication Quit", true);
            SaveRemainingHeartbeatTime();
        }

        public void StartHeartbeat()
        {
            // The null check means repeated calls start only one coroutine.
            if (_heartbeatCoroutine == null)
            {
                _heartbeatCoroutine = StartCoroutine(HeartbeatRequestCoroutine());
            }
        }

        private IEnumerator HeartbeatRequestCoroutine()
        {
            RestoreNextHeartbeatTime();
            while (true)
            {
                // A deadline more than one interval in the past is not replayed: the setter moves
                // it ahead, so a long stall gives one beat, not a burst. For example, deadline
                // 1000 at now 1130 becomes 1060, which the setter turns into 1190.
                if (Now() >= NextHeartbeatTime)
                {
                    NextHeartbeatTime += HeartbeatInterval;
                    RequestHeart();
                }
                yield return new WaitForSeconds(1f);
            }
        }

        private void SaveRemainingHeartbeatTime()
        {
            // Clamped to zero once the deadline has passed, then reduced modulo 60, so a full 60
            // seconds left is stored as 0 and 45 is stored as 45.
            int remainingTime = Math.Max((int)(NextHeartbeatTime - Now()), 0);
            LastRemainingInterval = remainingTime % HeartbeatInterval;
        }
        
        private void RestoreNextHeartbeatTime()
        {
            long now = Now();
            // -1 is the PlayerPrefs default when nothing was saved; assigning now makes the setter
            // place the deadline at now + 60.
            if (LastRemainingInterval < 0)
            {
                NextHeartbeatTime = now;
                return;
            }
            int remainingTime = LastRemainingInterval % HeartbeatInterval;
            // A stored 0 means a beat was due, and it is mapped to a full interval: saved 45 gives
            // now + 45, saved 0 gives now + 60.
            if (remainingTime <= 0)
            {
                remainingTime = HeartbeatInterval;
            }
            NextHeartbeatTime = now + remainingTime;
        }

        private long NextHeartbeatTime
        {
            get
            {
                // Lazy start: the first read with no deadline yields now + 60 rather than an
                // immediate beat.
                if (_nextHeartbeatTime <= 0)
                {
                    _nextHeartbeatTime = Now() + HeartbeatInterval;
                }

                return _nextHeartbeatTime;
            }
            set
            {
                long now = Now(); 
                // 当设置的时间戳已经过期
                if (value <= now)
                {
                    value = now + HeartbeatInterval;
                }

                _nextHeartbeatTime = value;
            }
        }
        
        private int LastRemainingInterval 
        {
            get
            {
                if (_lastRemainingInterval.HasValue)
                {
                    return _lastRemainingInterval.Value;
                }
                // A missing key yields -1, which RestoreNextHeartbeatTime treats as no saved
                // state.
                _lastRemainingInterval = PlayerPrefs.GetInt(HeartbeatForegroundTime, -1);
                return _lastRemainingInterval.Value;
            }
            
            set
            {
                _lastRemainingInterval = value;
                // Written to PlayerPrefs on every set, that is on each pause and on quit.
                PlayerPrefs.SetInt(HeartbeatForegroundTime, value);
            }
        }

        private void RequestHeart()
        {
            // The response is not inspected; a failed beat does not change the schedule.
            if (ConfigManager.NetworkConfig.connectionMode == ConnectionMode.WebSocket)
            {
                WebSocketService.Instance.SendHeartbeat();
            }
            else
            {
                NetKit.Instance.Post("user/health");
            }
        }
        
        private static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}

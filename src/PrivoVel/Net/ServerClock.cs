/*
 * Stores the offset between server and local UTC Unix seconds: a server time of 1000 at local 990
 * gives +10. Before Init the offset is 0.
 */
using System;
using UnityEngine;

namespace PrivoVel.Net
{
    public static class ServerClock
    {
        private static long _timeDifference;

        public static void Init(long serverTime)
        {
            _timeDifference = serverTime - Now();
        }

        public static long GetCurrentServerTime()
        {
            return Now() + _timeDifference;
        }

        private static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}

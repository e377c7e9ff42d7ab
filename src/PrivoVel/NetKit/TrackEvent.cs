/*
 * Registry of valid tracking event keys: exact keys, plus prefixes for keys with variable
 * suffixes. TrackKit.SendEvent drops any event not found here.
 */
using System.Collections.Generic;
using System.Linq;
using PrivoVel.Common.Helper;

namespace PrivoVel.NetKit
{
    public static class TrackEvent
    {
        private static readonly HashSet<string> _registeredStaticEvents = new HashSet<string>();
        private static readonly HashSet<string> _registeredDynamicEventPrefixes = new HashSet<string>();

        public static string Register(string eventKey, bool isDynamic = false)
        {
            var hashSet = isDynamic ? _registeredDynamicEventPrefixes : _registeredStaticEvents;
            // A duplicate leaves the set unchanged and only logs an error; the key is still
            // returned.
            if (!hashSet.Add(eventKey))
            {
                var type = isDynamic ? "动态" : "静态";
                Log.NetKit.Error("[Track] 重复的" + type +" Event 注册: " + eventKey, true);
            }
            return eventKey;
        }

        private static bool ContainsExact(string eventKey)
        {
            return _registeredStaticEvents.Contains(eventKey);
        }
        
        private static bool ContainsDynamic(string eventKey)
        {
            // Linear scan over the prefixes; for example, prefix "level_" accepts "level_12".
            return _registeredDynamicEventPrefixes.Any(eventKey.StartsWith);
        }

        public static bool Contains(string eventKey)
        {
            return ContainsExact(eventKey) || ContainsDynamic(eventKey);
        }
    }
}

/*
 * Registry of valid tracking property keys, built the same way as TrackEvent: exact keys, plus
 * prefixes for keys with variable suffixes. TrackKit.SendEvent rejects any property not matched
 * here.
 */
using System.Collections.Generic;
using System.Linq;
using PrivoVel.Common.Helper;

namespace PrivoVel.NetKit
{
    public static class TrackProperty
    {
        private static readonly HashSet<string> _registeredStaticProperties = new HashSet<string>();
        private static readonly HashSet<string> _registeredDynamicPropertyPrefixes = new HashSet<string>();
        
        public static string Register(string propertyKey, bool isDynamic = false)
        {
            var hashSet = isDynamic ? _registeredDynamicPropertyPrefixes : _registeredStaticProperties;
            // A duplicate only logs an error; the set is unchanged, and the key is still returned
            // so the caller's assignment still works.
            if (!hashSet.Add(propertyKey))
            {
                var type = isDynamic ? "动态" : "静态";
                Log.NetKit.Error("[Track] 重复的" + type +" Property 注册: " + propertyKey, true);
            }
            return propertyKey;
        }

        private static bool ContainsExact(string propertyKey)
        {
            return _registeredStaticProperties.Contains(propertyKey);
        }
        
        private static bool ContainsDynamic(string propertyKey)
        {
            // True if any registered prefix starts the key; for example, prefix "item_" matches
            // "item_7".
            return _registeredDynamicPropertyPrefixes.Any(propertyKey.StartsWith);
        }

        public static bool Contains(string propertyKey)
        {
            // Exact lookup first, then the prefix scan.
            return ContainsExact(propertyKey) || ContainsDynamic(propertyKey);
        }
    }}

/*
 * Wraps Json.NET with two shared settings, compact and indented, both of which write dates as
 * yyyy/MM/dd HH:mm:ss. The static constructor sets JsonConvert.DefaultSettings to the compact
 * settings once any member of this class is first used. From then on, JsonConvert calls without
 * explicit settings, including ToObject and ObjectExtensions.As, also use that date format.
 */
using Newtonsoft.Json;

namespace PrivoVel.Common.Helper
{
    public static class SerializeHelper
    {
        private static readonly JsonSerializerSettings
            _defaultUseJsonSettings = new()
                { Formatting = Formatting.None, DateFormatString = "yyyy/MM/dd HH:mm:ss" },
            _jsonIndentedSettings = new()
                { Formatting = Formatting.Indented, DateFormatString = "yyyy/MM/dd HH:mm:ss" };

        static SerializeHelper()
        {
            JsonConvert.DefaultSettings = () => _defaultUseJsonSettings;
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, _defaultUseJsonSettings);
        }

        public static string ToJsonIndented(this object obj)
        {
            return JsonConvert.SerializeObject(obj, _jsonIndentedSettings);
        }

        public static string ToJson(object obj, System.Type type)
        {
            return JsonConvert.SerializeObject(obj, type, _defaultUseJsonSettings);
        }

        public static string ToJson<T>(object obj)
        {
            return ToJson(obj, typeof(T));
        }

        public static T ToObject<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

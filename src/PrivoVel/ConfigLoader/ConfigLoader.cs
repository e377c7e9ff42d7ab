using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using UnityEngine.Networking;

namespace PrivoVel.ConfigLoader
{
    /// <summary>
    /// Loads the remote config: one JSON object whose keys name tables. A key that a class marks
    /// with [ConfigKey] is read into that class (a list of rows, or one object) and answered by
    /// GetConfig; the other keys stay JSON for OnHandleUnmarkedConfig.
    /// </summary>
    public class ConfigLoader : SingletonMonoBehaviour<ConfigLoader>
    {
        private static Dictionary<string, Type> _markedTypes;

        private Dictionary<Type, object> _configs = new Dictionary<Type, object>();
        private Dictionary<string, JToken> _unmarkedValues = new Dictionary<string, JToken>();

        public void Init(ConfigInitOptions options)
        {
            StartCoroutine(Load(options));
        }

        public T GetConfig<T>()
        {
            return _configs.TryGetValue(typeof(T), out var config) ? (T)config : default;
        }

        /// <summary>
        /// Stores a config built by the game itself; GetConfig&lt;T&gt;() answers it from then on.
        /// </summary>
        public void AddConfig<T>(T config)
        {
            _configs[typeof(T)] = config;
        }

        /// <summary>
        /// The keys of the config document that no class is marked with.
        /// </summary>
        public List<string> GetJsonKeys()
        {
            return _unmarkedValues.Keys.ToList();
        }

        public bool TryGetJsonValue(string key, out object value)
        {
            var found = _unmarkedValues.TryGetValue(key, out var token);
            value = token;
            return found;
        }

        private IEnumerator Load(ConfigInitOptions options)
        {
            var url = $"{options.CdnUrl}{options.Setting}.json";
            using var request = UnityWebRequest.Get(url);
            yield return request.SendWebRequest();

            if (request.result != UnityWebRequest.Result.Success)
            {
                ReportError(options, "DownloadFailed", $"{url}: {request.error}");
                options.OnComplete?.Invoke(ConfigLoaderState.DownloadFailed);
                yield break;
            }

            JObject document;
            try
            {
                document = JObject.Parse(request.downloadHandler.text);
            }
            catch (Exception ex)
            {
                ReportError(options, "ParseFailed", $"{url}: {ex.Message}");
                options.OnComplete?.Invoke(ConfigLoaderState.ParseFailed);
                yield break;
            }

            var state = ReadDocument(document, options);
            options.OnHandleUnmarkedConfig?.Invoke();
            Log.ConfigLoader.Info($"Config {options.Setting} loaded: {_configs.Count} tables, {_unmarkedValues.Count} unmarked keys, {state}");
            // The name of the loaded config, which settingRefresh compares with the server's.
            if (state == ConfigLoaderState.Successful)
            {
                UnityEngine.PlayerPrefs.SetString("configFileName", options.Setting);
            }
            options.OnComplete?.Invoke(state);
        }

        private ConfigLoaderState ReadDocument(JObject document, ConfigInitOptions options)
        {
            var state = ConfigLoaderState.Successful;
            var configs = new Dictionary<Type, object>();
            var unmarkedValues = new Dictionary<string, JToken>();
            foreach (var property in document.Properties())
            {
                if (!GetMarkedTypes().TryGetValue(property.Name, out var type))
                {
                    unmarkedValues[property.Name] = property.Value;
                    continue;
                }

                try
                {
                    configs[type] = property.Value.ToObject(type);
                }
                catch (Exception ex)
                {
                    ReportError(options, property.Name, ex.Message);
                    state = ConfigLoaderState.ParseFailed;
                }
            }

            _configs = configs;
            _unmarkedValues = unmarkedValues;
            return state;
        }

        private static void ReportError(ConfigInitOptions options, string errorName, string message)
        {
            Log.ConfigLoader.Error($"{errorName}: {message}");
            options.OnError?.Invoke(errorName, message);
        }

        /// <summary>
        /// Table key to the type a table is read as: List&lt;T&gt; for lists, T otherwise, for
        /// every class of this assembly marked with [ConfigKey].
        /// </summary>
        private static Dictionary<string, Type> GetMarkedTypes()
        {
            if (_markedTypes != null)
            {
                return _markedTypes;
            }

            _markedTypes = new Dictionary<string, Type>();
            foreach (var type in typeof(ConfigLoader).Assembly.GetTypes())
            {
                var attribute = type.GetCustomAttribute<ConfigKeyAttribute>();
                if (attribute != null)
                {
                    _markedTypes.Add(attribute.Key, attribute.IsList ? typeof(List<>).MakeGenericType(type) : type);
                }
            }
            return _markedTypes;
        }
    }
}

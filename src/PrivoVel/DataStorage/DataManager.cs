/*
 * Acts as a write-back cache in front of ES3 storage and keeps a data version that is used to sync
 * with a cloud save. SaveData only updates _cache and marks the key as modified. SaveChange,
 * driven by the auto-save coroutine, loss of focus and quit, flushes those keys to ES3 and bumps
 * the version. On quit, or on every even version, it hands a JSON export of the cloud-saved keys
 * to the registered callbacks. LoadData checks the cache, then imported cloud data, then ES3, and
 * caches what it returns. ImportFromJson compares versions and either restores cloud values into
 * ES3 or pushes local data back up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.Common.Helper;
using UnityEngine;


namespace PrivoVel.DataStorage
{
    public class DataManager : SingletonMonoBehaviour<DataManager>
    {
        /// <summary>
        /// Seconds between periodic saves; because the timer is only checked every 3 s, a save
        /// lands on the first check at or past 15 s.
        /// </summary>
        private const float InitialAutoSaveInterval = 15f;
        /// <summary>
        /// Number of SaveData calls that forces a save at the next 3 s check, even if the timer has
        /// not reached 15 s.
        /// </summary>
        private const int SaveThreshold = 20;
        /// <summary>
        /// The version is itself a DataStorage value, so it is read and written through this same
        /// cache under the registered key "DataVersion", starting at 1.
        /// </summary>
        private static readonly DataStorage<long> _dataVersion = new("DataVersion", 1L);
        private readonly Dictionary<string, object> _cache = new();
        private readonly HashSet<string> _modifiedKeys = new();
        /// <summary>
        /// Values from the last import whose version was not older than the local one; LoadData
        /// falls back to them before it reads ES3.
        /// </summary>
        private Dictionary<string, object> _cloudData = new();
        private bool _hasUnsavedChanges;
        /// <summary>
        /// Multicast callback that receives the exported JSON (null when no ES3 file exists), the
        /// current version and whether the save came from quit or focus loss.
        /// </summary>
        private Action<string, long, bool> _saveCallback;
        private int _saveCallCount;
        private float _timer;

        private void Start()
        {
            StartCoroutine(AutoSaveRoutine());
        }

        /// <summary>
        /// Losing focus counts like quitting, so the callback fires regardless of whether the
        /// version is even.
        /// </summary>
        private void OnApplicationFocus(bool hasFocus)
        {
            if (!hasFocus)
            {
                SaveChange(true);
            }
        }

        private void OnApplicationQuit()
        {
            SaveChange(true);
        }

        /// <summary>
        /// Both WaitForSeconds and Time.time follow scaled time, so the loop does not advance while
        /// Time.timeScale is 0.
        /// </summary>
        private IEnumerator AutoSaveRoutine()
        {
            var lastTime = Time.time;
            var wait = new WaitForSeconds(3f);
            while (true)
            {
                yield return wait;
                var currentTime = Time.time;
                _timer += currentTime - lastTime;
                lastTime = currentTime;
                // Example: with 3 s ticks the timer reaches 15 on the fifth tick and triggers a
                // save; 20 SaveData calls within the first 3 s trigger one on the first tick
                // instead.
                if (_timer >= InitialAutoSaveInterval || _saveCallCount >= SaveThreshold)
                {
                    _timer = 0f;
                    _saveCallCount = 0;
                    SaveChange(false);
                }
            }
        }

        public void Init()
        {
            GMTool.Instance.AddItem(new GMToolItem(GUIType.Separator, () => "数据模块"));
            GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "清空数据", s => { ClearAllData(); }));
        }

        /// <summary>
        /// onQuit is true only from focus loss or quit; it forces the upload callback regardless of
        /// the version's parity.
        /// </summary>
        private void SaveChange(bool onQuit)
        {
            Log.DataStorage.Info($"SaveChange trigger. hasUnsavedChanges:{_hasUnsavedChanges}, onQuit:{onQuit}");
            if (!_hasUnsavedChanges) return;

            // The increment goes through DataStorage into SaveData, which marks DataVersion as
            // modified and sets _hasUnsavedChanges. Clearing the flag only afterwards keeps this
            // bump from triggering another save, and the flush that follows writes the new version
            // to ES3.
            _dataVersion.Value++;
            _hasUnsavedChanges = false;

            // 刷新有修改的数据到 ES3
            FlushAutoSave();

            // Example: versions 2, 4 and 6 are uploaded, while 3 and 5 are only flushed locally
            // unless onQuit is true.
            if (onQuit || _dataVersion.Value % 2 == 0)
            {
                Log.DataStorage.Info("SaveChange Callback trigger.");
                // ExportToJson reads from the ES3 file rather than the cache, so the flush above
                // is what puts the latest values into the upload.
                _saveCallback?.Invoke(ExportToJson(), _dataVersion.Value, onQuit);
            }
        }

        /// <summary>
        /// Writes only keys whose value is still in _cache; DeleteKey removes keys from both sets,
        /// so deleted keys are not written back.
        /// </summary>
        private void FlushAutoSave()
        {
            foreach (var key in _modifiedKeys)
            {
                if (_cache.TryGetValue(key, out var data))
                {
                    ES3.Save(key, data);
                }
            }

            _modifiedKeys.Clear();
        }

        /// <summary>
        /// The value reaches ES3 only at the next SaveChange. Repeated writes to the same key
        /// before a flush keep a single entry in _modifiedKeys, but each write still counts toward
        /// SaveThreshold.
        /// </summary>
        public void SaveData<T>(string key, T data)
        {
            _cache[key] = data;

            // 记录修改的 key
            if (_modifiedKeys.Add(key))
                _hasUnsavedChanges = true;
            _saveCallCount++;
        }

        /// <summary>
        /// Lookup order is cache, imported cloud data, ES3, then defaultValue. The default is
        /// cached too, so later calls return it without reading ES3 until the key is saved or
        /// removed.
        /// </summary>
        public T LoadData<T>(string key, T defaultValue = default)
        {
            //loadData
            if (_cache.TryGetValue(key, out var cachedData))
            {
                if (cachedData is T tData)
                {
                    return tData;
                }
                else
                {
                    // When the cached object has another type, As<T> converts it; a null result
                    // returns defaultValue but leaves the original object in the cache.
                    var converted = cachedData.As<T>();
                    return converted ?? defaultValue;
                }
            }

            //cloudData
            if (_cloudData != null && _cloudData.TryGetValue(key, out var remoteData))
            {
                // Cloud values come from Newtonsoft deserialising into object, so they arrive as
                // JSON primitives or JToken values and need As<T> before use.
                object obj = remoteData;
                var result = obj.As<T>();
                if (result != null)
                {
                    // 添加到缓存
                    _cache[key] = result;
                    return result;
                }
                else
                {
                    //类型不匹配
                    Log.DataStorage.Error($"云端数据类型不匹配: key={key}, value={remoteData}, 目标类型={typeof(T)}, 实际类型={remoteData?.GetType()}");
                }
            }

            //Local 
            if (ES3.KeyExists(key))
            {
                // A failing ES3 load or conversion is logged, and the method falls through to
                // caching and returning defaultValue.
                try
                {
                    var es3Data = ES3.Load<object>(key);
                    object obj = es3Data;
                    var result = obj.As<T>();
                    if (result != null)
                    {
                        // 添加到缓存
                        _cache[key] = result;
                        return result;
                    }
                }
                catch (Exception e)
                {
                    Log.DataStorage.Error(key + " 加载失败: " + e.Message);
                }
            }

            //加载失败，数据不存在返回默认值
            _cache[key] = defaultValue;
            return defaultValue;
        }

        /// <summary>
        /// Does not consult _cloudData; a key that LoadData cached with its default value also
        /// counts as existing.
        /// </summary>
        public bool KeyExists(string key)
        {
            return _cache.ContainsKey(key) || ES3.KeyExists(key);
        }

        /// <summary>
        /// Removing the key from _modifiedKeys keeps the next flush from writing the deleted value
        /// back to ES3.
        /// </summary>
        public void DeleteKey(string key)
        {
            _cache.Remove(key);
            _modifiedKeys.Remove(key);
            if (ES3.KeyExists(key)) ES3.DeleteKey(key);
        }

        /// <summary>
        /// 清除所有数据
        /// </summary>
        public void ClearAllData()
        {
            // With no ES3 file, the cache and pending keys are left as they are. _cloudData is not
            // cleared here, so later loads can still return imported cloud values.
            if (!ES3.FileExists())
            {
                return;
            }

            ES3.DeleteFile();
            _cache.Clear();
            _modifiedKeys.Clear();
        }

        /// <summary>
        /// Builds the upload from the ES3 file's contents. Keys that are unregistered or registered
        /// with cloudSave false are left out, and null is returned when no file exists.
        /// </summary>
        private static string ExportToJson()
        {
            if (!ES3.FileExists())
            {
                Log.DataStorage.Warning("ES3 Save file does not exist.");
                return null;
            }

            var keys = ES3.GetKeys();
            var dataDict = new Dictionary<string, object>();

            foreach (var key in keys)
            {
                if (key == null)
                {
                    Log.DataStorage.Warning("Found null key in ES3 storage, skipping...");
                    continue;
                }

                if (string.IsNullOrEmpty(key.Trim()))
                {
                    Log.DataStorage.Warning("Found empty or whitespace key in ES3 storage, skipping...");
                    continue;
                }

                var keyInfo = DataKeyDic.Get(key);
                // The comparison with true skips both unregistered keys, whose lookup yields null,
                // and keys registered with cloudSave false.
                if (keyInfo?.CloudSave != true)
                {
                    continue;
                }

                try
                {
                    var data = ES3.Load(key);
                    if (data != null)
                    {
                        dataDict[key] = data;
                    }
                    else
                    {
                        Log.DataStorage.Warning($"Loaded null value for key: {key}, skipping...");
                    }
                }
                catch (Exception ex)
                {
                    Log.DataStorage.Error($"Failed to load key {key}: {ex.Message}");
                }
            }


            var json = JsonConvert.SerializeObject(dataDict);

            return json;
        }

        /// <summary>
        /// Clearing _cloudData first means invalid input leaves no cloud fallback for LoadData.
        /// Example with a local version of 5: cloud 7 restores the cloud values and sets the local
        /// version to 7; cloud 5 only keeps the values as a fallback; cloud 3 uploads local data
        /// through the callbacks.
        /// </summary>
        public void ImportFromJson(string json, long version)
        {
            Log.DataStorage.Info($"云端数据版本: {version},本地数据版本: {_dataVersion.Value} ,数据: {json}");
            _cloudData.Clear();

            if (string.IsNullOrEmpty(json) || version < 0)
            {
                Log.DataStorage.Warning("Invalid json or version for import");
                return;
            }

            if (version >= _dataVersion.Value)
            {
                // 使用 Newtonsoft.Json 的原生方式反序列化
                _cloudData =
                    JsonConvert.DeserializeObject<Dictionary<string, object>>(json);

                // DeserializeObject returns null for JSON such as "null", which leaves _cloudData
                // null; LoadData and RestoreCloudDataToES3 both check for that.
                if (_cloudData != null)
                {
                    // 清理null的key
                    var cleanedData = new Dictionary<string, object>();
                    foreach (var kvp in _cloudData)
                    {
                        if (kvp.Key != null)
                        {
                            cleanedData[kvp.Key] = kvp.Value;
                        }
                        else
                        {
                            Log.DataStorage.Warning("Found null key in imported JSON, skipping...");
                        }
                    }

                    _cloudData = cleanedData;
                }

                // Only a strictly newer cloud version overwrites ES3; an equal version just makes
                // the values available to LoadData as a fallback.
                if (version > _dataVersion.Value)
                {
                    // Restore writes Easy Save directly; the cached and pending values of the
                    // restored keys are dropped so later loads read the restored values.
                    if (_cloudData != null)
                        foreach (var key in _cloudData.Keys)
                        {
                            _cache.Remove(key);
                            _modifiedKeys.Remove(key);
                        }
                    RestoreCloudDataToES3();
                    _dataVersion.Value = version;
                }
            }
            else
            {
                // 云端数据版本旧，上传本地数据
                _saveCallback?.Invoke(ExportToJson(), _dataVersion.Value, false);
            }
        }

        /// <summary>
        /// Each value is converted to the type registered in DataKeyDic before ES3.Save, so it is
        /// stored in typed form rather than as a raw JSON token. Unregistered keys are skipped, and
        /// a failure on one key is logged without stopping the rest.
        /// </summary>
        private void RestoreCloudDataToES3()
        {
            if (this._cloudData == null)
            {
                Log.DataStorage.Warning("Cloud data is null, skipping restore");
                return;
            }

            foreach (var (key, value) in this._cloudData)
            {
                // 检查key是否为null
                if (key == null)
                {
                    Log.DataStorage.Warning("Found null key in cloud data, skipping...");
                    continue;
                }

                var type = DataKeyDic.Get(key)?.Type;
                if (type == null)
                {
                    Log.DataStorage.Warning($"云端数据 key={key} 未注册类型，跳过保存");
                    continue;
                }

                try
                {
                    ES3.Save(key, value.As(targetType: type));
                }
                catch (Exception ex)
                {
                    Log.DataStorage.Error($"Failed to save cloud data key {key}: {ex.Message}");
                }
            }
        }

        public void AddSaveCallback(Action<string, long, bool> saveCallback)
        {
            this._saveCallback += saveCallback;
        }

        public void ClearSaveCallback()
        {
            this._saveCallback = null;
        }

        public void RemoveSaveCallback(Action<string, long, bool> saveCallback)
        {
            _saveCallback -= saveCallback;
        }

        /// <summary>
        /// Reads from the ES3 file, so values still waiting in the cache do not appear here;
        /// DebugCache lists those.
        /// </summary>
        public void DebugAllKeys()
        {
            Log.DataStorage.Info("DebugAllKeys Start");
            var keys = ES3.GetKeys();
            foreach (var key in keys)
            {
                Log.DataStorage.Info($"Key: {key}, Value: {ES3.Load<object>(key)}");
            }

            Log.DataStorage.Info("DebugAllKeys End");
        }

        public void DebugCache()
        {
            Log.DataStorage.Info("DebugCache Start");
            foreach (var item in _cache)
            {
                Log.DataStorage.Info($"Cache Key: {item.Key}, Value: {item.Value}");
            }

            Log.DataStorage.Info("DebugCache End");
        }
    }
}

/*
 * Keeps a process-wide registry that maps each storage key to the value type it was registered
 * with and to whether it takes part in cloud saving. DataManager reads it when it exports cloud
 * JSON and when it restores imported values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.Common.Helper;
using UnityEngine;

namespace PrivoVel.DataStorage
{
    public class DataKeyInfo
    {
        public DataKeyInfo(Type type, bool cloudSave = true)
        {
            Type = type;
            CloudSave = cloudSave;
        }

        public Type Type { get; }
        public bool CloudSave { get; }
    }

    public static class DataKeyDic
    {
        private static readonly Dictionary<string, DataKeyInfo> _keyDic = new();

        /// <summary>
        /// Registration is first-come: a second call with the same key keeps the first entry and
        /// returns false.
        /// </summary>
        public static bool Register<T>(string key, bool cloudSave = true)
        {
            if (_keyDic.ContainsKey(key))
            {
                return false;
            }

            _keyDic.Add(key, new DataKeyInfo(typeof(T), cloudSave));
            return true;
        }

        public static DataKeyInfo Get(string keyName)
        {
            return _keyDic.GetValueOrDefault(keyName);
        }
    }
}

/*
 * Wraps one stored value behind a typed Value property. The constructor registers the key and its
 * cloud flag in DataKeyDic, reads go through DataManager.LoadData with the stored default, and
 * writes reach SaveData only when the new value differs by DeepEquals, with onChange invoked first
 * with the old and new values.
 */
using System;
using PrivoVel.Common;
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using UnityEngine;

namespace PrivoVel.DataStorage
{
    public class DataStorage<T>
    {
        private readonly T _defaultValue;
        private readonly string _key;
        private readonly Action<T, T> _onChange;

        public DataStorage(string key, T defaultValue = default, Action<T, T> onChange = null, bool cloudSave = true)
        {
            // A duplicate key throws, so each key can back only one DataStorage instance.
            if (!DataKeyDic.Register<T>(key, cloudSave))
            {
                throw new Exception("Key " + key + " already exists.");
            }

            _key = key;
            _defaultValue = defaultValue;
            _onChange = onChange;
        }

        public T Value
        {
            get { return DataManager.Instance.LoadData<T>(_key, _defaultValue); }
            set { SaveAndDispatch(value); }
        }

        public void Save()
        {
            SaveAndDispatch(Value, true);
        }

        private void SaveAndDispatch(T newValue, bool forceSave = false)
        {
            var original = Value;
            if (!forceSave && original.DeepEquals(newValue)) return;

            _onChange?.Invoke(original, newValue);
            DataManager.Instance.SaveData(_key, newValue);
        }
    }
}

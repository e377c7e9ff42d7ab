/*
 * Drives keyed timers each frame. Every Update advances each registered AsyncDealData by the
 * frame's delta time, runs the callbacks in the update-action table, then drops entries that
 * report IsComplete. Timers are added and removed by key, and adding under an existing key
 * replaces the old entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GartaZa
{
    internal class AsyncKitUnityBehaviour : SingletonUnity<AsyncKitUnityBehaviour>
    {
        private readonly Dictionary<string, AsyncDealData> _asyncDataDict = new Dictionary<string, AsyncDealData>();

        private readonly Dictionary<string, AsyncDealData> _updateActionDict = new Dictionary<string, AsyncDealData>();

        // 清除使用的临时list
        private readonly List<string> _keyClean = new List<string>();

        private void Update()
        {
            foreach (var asyncData in _asyncDataDict.Values)
            {
                asyncData.PassTime(Time.deltaTime);
            }

            // If a callback throws, the remaining callbacks are skipped for this frame, but the
            // cleanup below still runs.
            try
            {
                foreach (var asyncData in _updateActionDict.Values)
                {
                    asyncData?.dealMethod?.Invoke();
                }
            }
            catch (System.Exception)
            {
                
            }

            ClearFinished();
            ClearUpdateActionFinished();
        }

        private void ClearFinished()
        {
            // Keys are collected first and removed afterwards because removing from a Dictionary
            // while enumerating it throws. The list is shared with ClearUpdateActionFinished, so
            // it is cleared before each use.
            _keyClean.Clear();
            foreach (var asyncData in _asyncDataDict)
            {
                if (asyncData.Value.IsComplete)
                {
                    _keyClean.Add(asyncData.Key);
                }
            }

            foreach (var key in _keyClean)
            {
                _asyncDataDict.Remove(key);
            }
        }

        public void AddAsyncData(string key, AsyncDealData asyncDealData)
        {
            // Removing first keeps Add from throwing on a duplicate key, so a second call with the
            // same key replaces the earlier timer.
            RemoveAsyncData(key);
            _asyncDataDict.Add(key, asyncDealData);
        }
        
        public void RemoveAsyncData(string key)
        {
            if (_asyncDataDict.ContainsKey(key))
            {
                _asyncDataDict.Remove(key);
            }
        }

        public void ClearUpdateActionFinished()
        {
            _keyClean.Clear();
            foreach (var updateData in _updateActionDict)
            {
                if (updateData.Value.IsComplete)
                {
                    _keyClean.Add(updateData.Key);
                }
            }

            foreach (var key in _keyClean)
            {
                _updateActionDict.Remove(key);
            }
        }
    }
}

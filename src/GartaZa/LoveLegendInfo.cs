/*
 * Tracks one asset bundle: its load state, a reference count made of distinct parent bundle names,
 * callbacks waiting for the load, timing data for delayed unloading, and its size. callRes queues
 * a callback while the bundle is loading, or adds a reference and calls back at once when it is
 * loaded. onLoaded finishes the load, runs and clears the queued callbacks, and records the bundle
 * name in a static statistics list while recording is on. Unload zeroes the count and unloads the
 * bundle.
 */
using System;
using System.Collections.Generic;
using PrivoVel.Common.Base;
using UnityEngine;

namespace GartaZa
{
    public class LoveLegendInfo
    {
        public AssetBundle assetBundle { get;internal set; }
        public string assetBundleName = null;
        public long assetBundleSize = 0;
        public LoveLegendState assetBundleState = LoveLegendState.STATE_LOADING;
        /// <summary>
        /// Equals the number of distinct names in parentABNameList, except after CleanReferenced,
        /// which zeroes the count but keeps the list.
        /// </summary>
        public int ReferencedCount
        {
            get;
            set;
        }
        public float LastReferencedTimestamp
        {
            get;
            set;
        }
        public List<string> parentABNameList = new List<string>();
        public onLoaded ONLoaded = null;
        public long waitUnloadCurrentTime = 0;
        public Action<Action<bool>> unloadAction = null;
        public Action<bool> unloadCompletedAction = null;
        public int waitUnloadTime = 0;

        private static bool isStatisticsCacheAssetList = false;
        public static List<string> StatisticsCacheAssetList = new List<string>();

        public LoveLegendInfo(string assetBundleName,UnityEngine.Events.UnityAction<AssetBundle> onCompletedLoaded)
        {
            this.assetBundleName = assetBundleName;
            assetBundleState = LoveLegendState.STATE_LOADING;
            // The bundle references itself under its own lower-cased name, so a new entry starts
            // at count 1.
            this.Referenced(assetBundleName);
            LastReferencedTimestamp = UnityEngine.Time.realtimeSinceStartup;
            if (onCompletedLoaded != null)
            {
                ONLoaded = (AssetBundle a) => { onCompletedLoaded?.Invoke(a); };
            }
        }

        public int GetReferenced()
        {
            return ReferencedCount;
        }
        public void Referenced(string parentAbName)
        {
            // Names are stored lower-case, but UnReferenced compares names as given. For example,
            // Referenced("UI_Main") stores "ui_main", and UnReferenced("UI_Main") then changes
            // nothing.
            parentAbName = parentAbName.ToLower();
            if (!parentABNameList.Contains(parentAbName)) {
                this.ReferencedCount++;
                this.parentABNameList.Add(parentAbName);
            }
        }
        public void UnReferenced(string parentAbName)
        {
            if (parentABNameList.Contains(parentAbName))
            {
                this.ReferencedCount--;
                this.parentABNameList.Remove(parentAbName);
            }
        }
        public void CleanReferenced()
        {
            ReferencedCount = 0;
        }
        public void callRes(string  parentAbName,UnityEngine.Events.UnityAction<AssetBundle> action)
        {

            switch (this.assetBundleState)
            {
                case LoveLegendState.STATE_NONE:
                    break;
                // While loading, the callback is chained onto ONLoaded without adding a reference
                // for this parent. STATE_NONE drops the action without calling it.
                case LoveLegendState.STATE_LOADING:
                    this.ONLoaded += (AssetBundle a)=> {
                        action.Invoke(a);
                    };
                    break;
                case LoveLegendState.STATE_LOADED:
                    this.Referenced(parentAbName);
                    action(this.assetBundle);
                    break;
            }
        }
        public void onLoaded(string parentAbName ,AssetBundle assetBundle)
        {
            this.Referenced(parentAbName);
            this.assetBundle = assetBundle;
            this.assetBundleState = LoveLegendState.STATE_LOADED;
            ONLoaded?.Invoke(assetBundle);
            // Cleared after running, so later requests go through the loaded branch of callRes
            // instead.
            ONLoaded = null;
            this.OnAddtStatisticsCacheAssetList(assetBundle.name);
        }
        public void Unload(bool isThorough)
        {
            // The parent list is kept, so a later Referenced call with a name already in the list
            // does not raise the count again.
            this.CleanReferenced();
            if (assetBundle != null) {
                this.assetBundle.Unload(isThorough);
            }
            this.assetBundle = null;
        }

        private void OnAddtStatisticsCacheAssetList(string assetBundleName)
        {
            if (!LoveLegendInfo.isStatisticsCacheAssetList) return;

            if (!LoveLegendInfo.StatisticsCacheAssetList.Contains(assetBundleName))
                LoveLegendInfo.StatisticsCacheAssetList.Add(assetBundleName);
        }
        public static void OnStartStatisticsCacheAssetList()
        {
            LoveLegendInfo.isStatisticsCacheAssetList = true;
            LoveLegendInfo.StatisticsCacheAssetList.Clear();
        }
        public static string[] OnStopStatisticsCacheAssetList()
        {
            LoveLegendInfo.isStatisticsCacheAssetList = false;
            // The copy is taken before the list is cleared, so the caller keeps the names recorded
            // while recording was on.
            var res = LoveLegendInfo.StatisticsCacheAssetList.GetRange(0, LoveLegendInfo.StatisticsCacheAssetList.Count).ToArray();
            LoveLegendInfo.StatisticsCacheAssetList.Clear();
            return res;
        }

        public void UpdateWaitUnloadCurrentTime()
        {
            var timestamp = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
            this.waitUnloadCurrentTime = timestamp;
        }
        public long GetWaitUpdateTimeTD()
        {
            // Seconds since the last UpdateWaitUnloadCurrentTime, for example a stored 1000 and a
            // current 1030 give 30.
            return new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds() - this.waitUnloadCurrentTime;
        }

        public void SetUnloadAction(Action<Action<bool>> action,Action<bool> onCompletedAction)
        {
            this.unloadAction = action;
            this.unloadCompletedAction = onCompletedAction;
        }
        public void InvokeUnloadAction()
        {
            // The stored unload action receives the completion callback and decides when to call
            // it.
            unloadAction?.Invoke(unloadCompletedAction);
        }

        public void SetWaitUnloadTime(int time)
        {
            this.waitUnloadTime = time;
        }
        public int GetWaitUnloadTime()
        {
            return this.waitUnloadTime;
        }

        public void SetAssetBundleSize(long size)
        {
            // A zero or negative size is ignored, so the previous size is kept.
            if (size > 0)
            {
                this.assetBundleSize = size;
            }
        }

        public long GetSize()
        {
            return assetBundleSize;
        }
    }
}

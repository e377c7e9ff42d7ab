/*
 * Loads Unity assets from Resources under a "GartaZaAssets/" root, turning a dotted folder path
 * into slashes. The callback overload calls the synchronous load and reports the result at once,
 * and RecycleAsset only invokes its callback. GetAssetstatic builds the same path on its own and
 * does not log a miss.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

namespace GartaZa
{
    public class AssetDataBaseKit : Singleton<AssetDataBaseKit>, ILoadAsset
    {

        private string assetRootPath = "GartaZaAssets/";

        /// <summary>
        /// The first argument is a dotted folder path under GartaZaAssets, with dots turned
        /// into slashes. The extension is stripped because Resources.Load takes paths without one.
        /// </summary>
        public T GetAsset<T>(string dfsad, string sa) where T : UnityEngine.Object
        {
            StringBuilder path = new StringBuilder(AssetPathFormat(dfsad));
            // Names ending in "!a.png" are used whole; any other name keeps only the text before
            // its first dot, so "icon.big.png" becomes "icon".
            if (!sa.EndsWith("!a.png"))
                sa = sa.Split(".")[0];
            T asset = Resources.Load<T>($"{path.ToString()}/{sa}");
            if (asset == null)
            {
                UnityEngine.Debug.LogError($"[Orin] [AssetDataBaseKit] 未能加载资源: {path}/{sa}");
                // On a miss the full path is logged and null is returned to the caller.
                return default(T);
            }
            return asset;
        }

        /// <summary>
        /// 异步获取本地资源
        /// </summary>
        public void GetAsset<T>(string dfsad, string sa, UnityAction<T> onCompleted) where T : UnityEngine.Object
        {
            // Runs synchronously, so onCompleted fires before this method returns, and it receives
            // null if the load failed.
            T asset = GetAsset<T>(dfsad, sa);
            onCompleted?.Invoke(asset);
        }
        public void RecycleAsset(string assetUrl, UnityAction onCompleted)
        {
            onCompleted?.Invoke();
        }

        private string AssetPathFormat(string assetUrl, string assetName)
        {
            string url = new StringBuilder(assetUrl.Replace(".", "/")) + "/";
            return assetRootPath + url + assetName;
        }

        private string AssetPathFormat(string assetUrl)
        {
            return assetRootPath + assetUrl.Replace(".", "/");
        }

        public static T GetAssetstatic<T>(string assetUrl, string assetName) where T : UnityEngine.Object
        {
            // Hardcodes the same root as assetRootPath, so changing one without the other makes
            // the two load methods look in different folders.
            string path = "GartaZaAssets/" + assetUrl.Replace(".", "/");
            assetName = assetName.Split(".")[0];
            return Resources.Load<T>($"{path}/{assetName}");
        }
    }



}

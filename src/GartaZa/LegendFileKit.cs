/*
 * Reads a manifest text that lists asset bundles, keeps each bundle whose cached copy in
 * persistent storage matches the manifest MD5, and downloads the rest. When every line has been
 * handled it initialises the manifest and dispatches UI_LoadingInitAsset. LoadKit is a singleton
 * front for an ILoadAsset loader: it creates the default loader lazily on first use and records,
 * per asset URL, the instance IDs and names of loaded objects and of their clones. FXManager gets
 * its effect clones through LoadGameObjectAndCloneSync.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Networking;
using DG.Tweening;
using PrivoVel.NetKit;

namespace GartaZa
{
    /// <summary>
    /// LoveLegendFile.txt representative file
    /// </summary>
    public class LegendFileKit
    {
        private static bool isLog=true;

        /// <summary>
        /// Bundles are fetched from this streaming-assets folder and saved under GetFilePath().
        /// </summary>
        private static string AssetBundleRootUrl =
            Application.streamingAssetsPath + "/GartaZaAssets/AssetBundles/";

        private static string mFileUrl = Application.streamingAssetsPath + "/GartaZaAssets/LoveLegendFile.txt";

        public static string ConfigFileUrl = Application.streamingAssetsPath + "/Config/JarvisConfigFile.txt";

        /// <summary> 游戏内资源包保存路径 </summary>
        public static string GetSavePath()
        {
            return Application.persistentDataPath;
        }

        /// <summary> 游戏内资源包保存路径 </summary>
        public static string GetLocalSavePath()
        {
            return Application.streamingAssetsPath;
        }

        /// <summary> 游戏内资源包保存路径 </summary>
        public static string GetFilePath()
        {
            return GetSavePath() + "/GartaZaAssets/";
        }

        /// <summary> 获取本地AB包 </summary>
        public static void GetLocalAssetBundle(UnityAction<int> onPreloadCompleted, UnityAction loadCompleted)
        {
            // The bundle check starts only after the manifest text has arrived, because it runs
            // inside the text callback.
            GetAssetFile(s => { GetMAssetBundle(s, onPreloadCompleted, loadCompleted); });
        }

        /// <summary> 获取远程AB包 </summary>
        public static void GetMAssetBundle(string content, UnityAction<int> onPreloadCompleted,
            UnityAction onLoadCompleted)
        {
            // An empty manifest returns before any callback, so neither the count nor completion
            // is reported.
            if (content.IsNullOrWhiteSpace())
            {
                return;
            }

            // Lines are split on CRLF only, so a manifest with bare LF endings stays a single
            // line.
            List<string> tempFileList = Regex.Split(content, "\r\n", RegexOptions.IgnoreCase).ToList();
            // Iterating backward keeps RemoveAt from shifting entries that have not been visited
            // yet.
            for (var i = tempFileList.Count - 1; i >= 0; i--)
            {
                var tempFileInfo = tempFileList[i];
                if (string.IsNullOrEmpty(tempFileInfo) || string.IsNullOrWhiteSpace(tempFileInfo))
                {
                    tempFileList.RemoveAt(i);
                }
            }

            // A countdown of lines still to handle. Each line lowers it once, whether it is
            // skipped, matched in the cache or downloaded, and the line that brings it to zero
            // triggers completion. With 3 lines and 2 cached, the count goes 3→2→1, and the
            // download callback brings it to 0.
            var completedCount = tempFileList.Count;
            // The caller gets the total before any per-line callback runs.
            onPreloadCompleted?.Invoke(completedCount);
            foreach (var item in tempFileList)
            {
                if (item.IsNullOrWhiteSpace())
                {
                    onLoadCompleted?.Invoke();
                    if (--completedCount <= 0)
                        OnGetAssetBundleCompleted();
                    continue;
                }

                // The line is split on any character of LegendConstant.fgklpk; field 0 is the
                // bundle name and field 1 is the expected MD5.
                string[] strs = item.Split(LegendConstant.fgklpk.ToCharArray());
                string AssetBundleName = strs[0];
                string AssetBundleUrl = AssetBundleRootUrl + AssetBundleName;
                string localFilePath = GetFilePath() + AssetBundleName;
                // A cached copy counts only if its MD5 string equals the manifest value exactly,
                // because string.Equals is case-sensitive; otherwise the bundle is downloaded
                // again.
                if (File.Exists(localFilePath))
                {
                    string enMd5Code = MD5Kit.GetFileMD5(localFilePath);
                    string config = strs[1];
                    if (enMd5Code.Equals(config))
                    {
                        onLoadCompleted?.Invoke();
                        if (--completedCount <= 0)
                            OnGetAssetBundleCompleted();
                        continue;
                    }
                }

                // The callback counts the line whether or not the download succeeded, so
                // completion still fires after failed downloads.
                CrazyAsyKit.StartCoroutine(DownloadKit.GetFileFromUrl(AssetBundleUrl, AssetBundleName, isSuccess =>
                {
                    onLoadCompleted?.Invoke();
                    if (--completedCount <= 0)
                        OnGetAssetBundleCompleted();
                }));
            }
        }

        /// <summary> 下载资源包 </summary>
        private static void OnGetAssetBundleCompleted()
        {
            // Only after InitManifest calls back does the loading UI get told to start loading
            // assets.
            Singleton<LoveLegendKit>.Instance.InitManifest(LegendConstant.lesest, manifestInfo =>
            {
                BaseDispatcher<AppDispatcher, uint, object>.Instance.Dispatch(AppMsg.UI_LoadingInitAsset, null);
            });
        }

        /// <summary> 获取本地资源文件路径 </summary>
        public static void GetAssetFile(UnityAction<string> action)
        {
            // The manifest text is read from streaming assets and passed to action.
            CrazyAsyKit.StartCoroutine(DownloadKit.GetTextFromUrl(mFileUrl, "LoveLegendFile",
                content => { action?.Invoke(content); }, null, true));
        }
    }

    /// <summary>
    /// All loads go through LoadAssetType. Results are recorded by URL unless isRecord is false;
    /// sprites split from a single path go to a separate map.
    /// </summary>
    public class LoadKit : Singleton<LoadKit>
    {
        /// <summary> 加载方式 </summary>
        private ILoadAsset LoadAssetType { get; set; }

        /// <summary>
        /// Asset URL → (instance ID → object name), holding loaded assets and their clones.
        /// </summary>
        private readonly Dictionary<string, Dictionary<int, string>> mGameObject2AbMap =
            new Dictionary<string, Dictionary<int, string>>();

        /// <summary>
        /// Filled only by the LoadSprite overload that splits a single path.
        /// </summary>
        private readonly Dictionary<string, Dictionary<int, string>> mSprite2AbMap =
            new Dictionary<string, Dictionary<int, string>>();

        private readonly Dictionary<string, Dictionary<int, string>> mAudio2AbMap =
            new Dictionary<string, Dictionary<int, string>>();

        /// <summary> 初始化加载器 </summary>
        public void Init(ILoadAsset loadAssetType = null)
        {
            // A null argument falls back to AssetDataBaseKit; a load made before any loader is set
            // calls Init() first, so a loader set earlier is kept.
            LoadAssetType = loadAssetType ?? new AssetDataBaseKit();
        }

        /// <summary> 加载资源 </summary>
        public void LoadAsset<T>(string assetUrl, string assetName, UnityAction<T> onCompleted, bool isRecord = true)
            where T : Object
        {
            // On bad input the callback still runs, with null, so a caller waiting on it is not
            // left hanging.
            if (string.IsNullOrEmpty(assetUrl) || string.IsNullOrEmpty(assetName))
            {
                Debug.LogError("AssetUrl or AssetName is Empty.");
                onCompleted?.Invoke(default);
                return;
            }

            if (LoadAssetType == null) Init();
            if (LoadAssetType == null)
            {
                Debug.LogError("Please Call LoadBox.Instance.Init() first.");
                onCompleted?.Invoke(default);
                return;
            }

            LoadAssetType.GetAsset<T>(assetUrl, assetName, obj =>
            {
                if (obj != null & isRecord)
                {
                    RecordGameObject(assetUrl, obj);
                }

                onCompleted?.Invoke(obj);
            });
        }

        /// <summary>
        /// Synchronous form with the same checks; it returns null where the asynchronous form calls
        /// back with null.
        /// </summary>
        public T LoadAsset<T>(string assetUrl, string assetName, bool isRecord = true) where T : Object
        {
            if (string.IsNullOrEmpty(assetUrl) || string.IsNullOrEmpty(assetName))
            {
                Debug.LogError("AssetUrl or AssetName is Empty.");
                return default;
            }

            if (LoadAssetType == null) Init();
            if (LoadAssetType == null)
            {
                Debug.LogError("Please Call LoadBox.Instance.Init() first.");
                return default;
            }

            T t = LoadAssetType.GetAsset<T>(assetUrl, assetName);
            if (t != null & isRecord)
            {
                RecordGameObject(assetUrl, t);
            }

            return t;
        }

        public void LoadSprite(string assetUrl, string assetName, UnityAction<Sprite> onCompleted, bool isRecord = true)
        {
            LoadAsset<Sprite>(assetUrl, assetName, onCompleted, isRecord);
        }

        public Sprite LoadSprite(string assetUrl, string assetName, bool isRecord = true)
        {
            return LoadAsset<Sprite>(assetUrl, assetName, isRecord);
        }

        /// <summary>
        /// Splits one path into URL and name. "ui/icons/coin" gives name "coin" and URL "ui/icons";
        /// with no slash, "ui.icons.coin" gives "coin" and "ui.icons". The result is always
        /// recorded in the sprite map.
        /// </summary>
        public void LoadSprite(string assetUrl, System.Action<Sprite> onCompleted)
        {
            if (string.IsNullOrEmpty(assetUrl))
            {
                Debug.LogError("AssetUrl is Empty.");
                onCompleted?.Invoke(null);
                return;
            }

            if (LoadAssetType == null) Init();
            if (LoadAssetType == null)
            {
                Debug.LogError("Please Call LoadKit.Instance.Init() first.");
                onCompleted?.Invoke(null);
                return;
            }

            string assetName;
            if (assetUrl.Contains("/"))
            {
                assetName = assetUrl.Split('/').Last();
                assetUrl = assetUrl.Replace("/" + assetName, string.Empty);
            }
            else
            {
                assetName = assetUrl.Split('.').Last();
                assetUrl = assetUrl.Replace("." + assetName, string.Empty);
            }

            LoadAssetType.GetAsset<Sprite>(assetUrl, assetName, (sprite => {
                if (sprite != null)
                {
                    RecordSprite(assetUrl, sprite);
                }
                onCompleted?.Invoke(sprite);
            }));
        }

        /// <summary>
        /// The first entry for each instance ID under a key is kept; repeats are ignored.
        /// </summary>
        public void RecordSprite(string assetName, Sprite sprite)
        {
            if (sprite == null || string.IsNullOrEmpty(assetName))
            {
                Debug.LogError("ABName is Null or Sprite is Null");
                return;
            }

            int instanceID = sprite.GetInstanceID();
            if (mSprite2AbMap.Keys.Contains(assetName))
            {
                if (!mSprite2AbMap[assetName].Keys.Contains(instanceID))
                {
                    mSprite2AbMap[assetName].Add(instanceID, sprite.name);
                }
            }
            else
            {
                var d = new Dictionary<int, string>();
                d.Add(instanceID, sprite.name);
                mSprite2AbMap.Add(assetName, d);
            }
        }

        public GameObject LoadGameObject(string assetUrl, string assetName, bool isRecord = true)
        {
            return LoadAsset<GameObject>(assetUrl, assetName, isRecord);
        }

        /// <summary>
        /// The prefab is loaded without recording. If the load fails, InstantiateAndRecord logs and
        /// returns before onCompleted runs, so the callback is never called.
        /// </summary>
        public void LoadGameObjectAndClone(string assetUrl, string assetName,
            UnityAction<GameObject> onCompleted = null, Transform parent = null, bool worldPositionStays = false)
        {
            LoadAsset<GameObject>(assetUrl, assetName, (gameObject =>
            {
                InstantiateAndRecord(gameObject, parent, worldPositionStays, onCompleted);
            }), false);
        }

        public GameObject LoadGameObjectAndCloneSync(string assetUrl, string assetName,
            Transform parent = null, bool worldPositionStays = false)
        {
            var gameObject = LoadGameObject(assetUrl, assetName, false);
            return InstantiateAndRecord(gameObject, parent, worldPositionStays);
        }

        public void RecordGameObject(string assetName, Object gameObject)
        {
            if (gameObject == null || string.IsNullOrEmpty(assetName))
            {
                Debug.LogError("ABName is Null or Sprite is Null");
                return;
            }

            int instanceID = gameObject.GetInstanceID();
            if (mGameObject2AbMap.Keys.Contains(assetName))
            {
                if (!mGameObject2AbMap[assetName].Keys.Contains(instanceID))
                {
                    mGameObject2AbMap[assetName].Add(instanceID, gameObject.name);
                }
            }
            else
            {
                var d = new Dictionary<int, string>();
                d.Add(instanceID, gameObject.name);
                mGameObject2AbMap.Add(assetName, d);
            }
        }

        /// <summary>
        /// parent is honoured only when non-null; without it, worldPositionStays has no effect.
        /// </summary>
        public GameObject InstantiateAndRecord(GameObject gameObject, Transform parent = null,
            bool worldPositionStays = false, UnityAction<GameObject> onCompleted = null)
        {
            if (gameObject == null)
            {
                Debug.LogError("GameObject is Null");
                return null;
            }
            // 克隆GameObject
            var go = parent
                ? Object.Instantiate(gameObject, parent, worldPositionStays)
                : Object.Instantiate(gameObject);
            if (go != null)
            {
                RecordCloneGameObject(gameObject, go);
            }

            onCompleted?.Invoke(go);
            return go;
        }

        /// <summary>
        /// 记录克隆体
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="newGameObject"></param>
        private void RecordCloneGameObject(GameObject gameObject, GameObject newGameObject)
        {
            // The clone's ID is added under the first URL that already lists the source's ID. If
            // the source was never recorded, for example because it was loaded with isRecord
            // false, the clone is not recorded either.
            if (gameObject == null || newGameObject == null)
            {
                return;
            }

            var originInstanceID = gameObject.GetInstanceID();
            var instanceID = newGameObject.GetInstanceID();
            foreach (var item in mGameObject2AbMap)
            {
                if (item.Value.Keys.Contains(originInstanceID) && !item.Value.Keys.Contains(instanceID))
                {
                    item.Value.Add(instanceID, newGameObject.name);
                    return;
                }
            }
        }

        public void LoadAudio(string assetUrl, string assetName, UnityAction<AudioClip> onCompleted)
        {
            LoadAsset<AudioClip>(assetUrl, assetName, onCompleted);
        }

        /// <summary>
        /// 回收资源，回收包本身
        /// </summary>
        /// <param name="assetUrl"></param>
        public void RecycleAsset(string assetUrl, UnityAction onCompleted = null)
        {
            // The default loader is created on demand, then the URL is handed to the loader's own
            // recycle.
            if (LoadAssetType == null) Init();
            if (LoadAssetType != null)
            {
                LoadAssetType.RecycleAsset(assetUrl, onCompleted);
            }
            else
            {
                Debug.LogError("Please Call LoadBox.Instance.Init() first.");
            }
        }
    }
}

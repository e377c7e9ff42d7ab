/*
 * Loads Unity AssetBundles from encrypted files and unloads them after a delay once nothing
 * references them. Each bundle is decrypted into a temporary file under persistentDataPath, and
 * that file is loaded after the bundle's manifest dependencies. Every load path lowercases the
 * bundle name, stops any action keyed name+"Unload", and caches a LoveLegendInfo before the bytes
 * arrive, so repeat requests go to the cached info. A static dependency cache maps each bundle to
 * itself plus its direct dependencies. Unloading removes a bundle only when no other cached list
 * names it, then recurses into its dependencies, and RecycleAssetBundle drives that through
 * reference counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

namespace GartaZa
{
    public class LoveLegendKit : Singleton<LoveLegendKit>, ILoadAsset
    {
        /// <summary>
        /// Keyed by lowercased bundle name. An entry is added before loading starts and removed on
        /// failure or unload, so its presence means the bundle is loaded or still loading; being
        /// static, it is shared by every instance.
        /// </summary>
        private static readonly Dictionary<string, LoveLegendInfo> _cacheAssetBundleInfoDict = new();
        /// <summary>
        /// Maps a lowercased bundle name to that name followed by its direct manifest dependencies.
        /// The first array stored for a name wins, and IsOtherDependency scans all arrays to decide
        /// whether a bundle is still needed.
        /// </summary>
        private static readonly Dictionary<string, string[]> _cacheDependencyDict = new();
        /// <summary>
        /// Infos queued by WaitUnload for a delayed unload; UnWaitUnload takes a bundle out again
        /// when it is requested anew or when its unload action runs.
        /// </summary>
        private static readonly List<LoveLegendInfo> _waitUnloadList = new();
        private const bool IsMD5Encrypt = false;
        private static AssetBundleManifest _manifest;
        /// <summary>
        /// Delay in the unit StartAction uses, passed to UnloadAssetBundle by the recycle methods.
        /// </summary>
        private const int UnloadWaitTime = 30;
        /// <summary>
        /// Maps a source bundle path to its decrypted copy. The copy is reused while it still
        /// exists on disk, and UnloadAssetBundleInternal removes the entry and deletes the file.
        /// </summary>
        private static readonly Dictionary<string, string> decryptAssetBundleDict = new();

        /// <summary>
        /// Public entry to the decrypting load; the callback receives the loaded bundle or null.
        /// </summary>
        public IEnumerator LoadABFromFileAsync(string assetBundlePath, string bundlePassword,
            UnityAction<AssetBundle> onCompleted)
        {
            yield return LoadDecryptAssetBundle(assetBundlePath, bundlePassword, onCompleted);
        }

        /// <summary>
        /// Reuses the decrypted copy when one is recorded and still on disk. Otherwise it decrypts
        /// the whole source into memory, writes the first len bytes to a new GUID-named file and
        /// loads that file asynchronously. onCompleted gets null when the source is missing or
        /// Unity cannot load the file.
        /// </summary>
        private IEnumerator LoadDecryptAssetBundle(string assetBundlePath, string bundlePassword,
            UnityAction<AssetBundle> onCompleted)
        {
            string cachePath;
            if (decryptAssetBundleDict.TryGetValue(assetBundlePath, out var _cachePath) && File.Exists(_cachePath))
            {
                cachePath = _cachePath;
            }
            else
            {
                if (!File.Exists(assetBundlePath))
                {
                    onCompleted?.Invoke(null);
                    yield break;
                }
                // Decrypted copies go to a fixed subfolder of persistentDataPath, created on first
                // use.
                string cacheDir = System.IO.Path.Combine(Application.persistentDataPath, "Jarvis");
                if (!System.IO.Directory.Exists(cacheDir))
                {
                    System.IO.Directory.CreateDirectory(cacheDir);
                }
                cachePath =
                    System.IO.Path.Combine(cacheDir, $"decryptedBundle{Guid.NewGuid():N}");
                using (Stream stream = File.OpenWrite(cachePath))
                {
                    byte[] bytes =
                        AESForFileKit.DecryptToBytes(assetBundlePath, bundlePassword,
                            out var len);
                    // Only len bytes are written, so any spare capacity in the returned buffer
                    // never reaches disk; the task is polled once per frame instead of blocking
                    // the main thread.
                    var writeTask = stream.WriteAsync(bytes, 0, len);
                    while (!writeTask.IsCompleted)
                    {
                        yield return null;
                    }
                }

                // TryAdd keeps the first recorded copy if another load of the same path got there
                // first; this newer file is still loaded below but is not recorded.
                decryptAssetBundleDict.TryAdd(assetBundlePath, cachePath);
            }

            var request = AssetBundle.LoadFromFileAsync(cachePath);
            yield return request;

            onCompleted?.Invoke(request.assetBundle);
        }

        /// <summary>
        /// Same caching as the coroutine version, but it blocks, and it does not check that the
        /// source exists, so callers test File.Exists before calling.
        /// </summary>
        private AssetBundle LoadDecryptAssetBundleSync(string assetBundlePath,
            string bundlePassword)
        {
            string cachePath;
            if (decryptAssetBundleDict.TryGetValue(assetBundlePath, out var _cachePath) && File.Exists(_cachePath))
            {
                cachePath = _cachePath;
            }
            else
            {
                byte[] bytes =
                    AESForFileKit.DecryptToBytes(assetBundlePath, bundlePassword,
                        out var len);
                // 解密保存AB包到本地文件
                string cacheDir = System.IO.Path.Combine(Application.persistentDataPath, "Jarvis");
                if (!System.IO.Directory.Exists(cacheDir))
                {
                    System.IO.Directory.CreateDirectory(cacheDir);
                }
                cachePath = System.IO.Path.Combine(cacheDir,$"decryptedBundle{Guid.NewGuid():N}");
                // Makes sure the chosen name is unused before writing, so OpenWrite never writes
                // over an older, longer file.
                while (File.Exists(cachePath))
                {
                    File.Delete(cachePath); 
                    cachePath =
                        System.IO.Path.Combine(cacheDir, $"decryptedBundle{Guid.NewGuid():N}");
                }
                using (Stream stream = File.OpenWrite(cachePath))
                {
                    stream.Write(bytes, 0, len);
                    stream.Close();
                }

                decryptAssetBundleDict.TryAdd(assetBundlePath, cachePath);
            }


            // 加载AB包
            var request = AssetBundle.LoadFromFile(cachePath);
            return request;
        }

        /// <summary>
        /// Tries the exact asset name first. If that fails and the name contains '/', it falls back
        /// to the file name before its first dot: "ui/icons/coin.png" becomes "coin", matched
        /// against the name of every T in the bundle. onLoadCompleted is not invoked when nothing
        /// matches.
        /// </summary>
        private IEnumerator LoadAssetFromAssetBundle<T>(AssetBundle assetBundle, string assetName,
            UnityAction<T> onLoadCompleted) where T : UnityEngine.Object
        {
            var request = assetBundle.LoadAssetAsync<T>(assetName);
            yield return request;
            if (request.isDone)
            {
                if (request.asset != null)
                {
                    onLoadCompleted?.Invoke(request.asset as T);
                }
                else
                {
                    String[] assetNameArray = assetName.Split("/");
                    if (assetNameArray.Length <= 1)
                    {
                        Debug.Log("Can't load the Asset:" + assetName);
                        yield break;
                    }
                    else
                    {
                        String fileName = assetNameArray[assetNameArray.Length - 1];
                        assetNameArray = fileName.Split(".");
                        T[] assets = assetBundle.LoadAllAssets<T>();
                        var result = assets.FirstOrDefault(item => item.name == assetNameArray[0]);
                        if (result != null)
                        {
                            onLoadCompleted?.Invoke(result as T);
                        }
                        else
                        {
                            Debug.Log("Can't load the Asset:" + assetName);
                            yield break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the name to its encrypted file path and runs the async bundle load.
        /// </summary>
        private void LoadAssetInternal(string assetBundleName, UnityAction<AssetBundle> onCompleted)
        {
            var assetBundlePath = GenerateAssetBundlePath(assetBundleName);

            GetAssetBundle(assetBundlePath, assetBundleName, onCompleted);
        }

        /// <summary>
        /// Synchronous load: resolves and loads all dependencies before the bundle itself, and
        /// returns a cached entry's assetBundle field without loading again.
        /// </summary>
        public AssetBundle GetAssetBundle(string assetBundlePath, string assetBundleName)
        {
            assetBundleName = assetBundleName.ToLower();
            CrazyAsyKit.StopAction(assetBundleName + "Unload");
            UnWaitUnload(assetBundleName);
            //检测是否已经缓存
            if (IsCacheAssetBundle(assetBundleName))
            {
                //缓存依赖类
                CacheDependency(assetBundleName, new[] { assetBundleName });
                // CacheDependency with only its own name changes nothing when an entry exists, and
                // otherwise stores a list with no dependencies.
                return GetCacheAssetBundle(assetBundleName)?.assetBundle;
            }

            // Caching before loading sends any later request for this name, including one made
            // while this load runs, down the cached branch above.
            var loveLegendInfo = new LoveLegendInfo(assetBundleName, null);


            //缓存AB堆信息
            CacheAssetBundle(assetBundleName, loveLegendInfo);


            if (File.Exists(assetBundlePath))
            {
                GetAssetBundleDependency(assetBundleName);

                var loadAssetBundleSync = LoadDecryptAssetBundleSync(assetBundlePath, "");

                //设置AB包和引用
                loveLegendInfo.assetBundle = loadAssetBundleSync;

                return loadAssetBundleSync;
            }

            // Dropping the entry when the file is missing lets a later call try again instead of
            // finding an empty cached info.
            UnCacheAssetBundle(assetBundleName);
            return null;
        }

        /// <summary>
        /// Asynchronous load. A cached name hands onCompleted to callRes. Otherwise a new info
        /// holding onCompleted is cached, dependencies load in a coroutine, and then the bundle
        /// itself is decrypted and loaded.
        /// </summary>
        public void GetAssetBundle(string assetBundlePath, string assetBundleName, UnityAction<AssetBundle> onCompleted)
        {
            assetBundleName = assetBundleName.ToLower();
            CrazyAsyKit.StopAction(assetBundleName + "Unload");
            UnWaitUnload(assetBundleName);
            //检测是否已经缓存
            if (IsCacheAssetBundle(assetBundleName))
            {
                //缓存依赖类
                CacheDependency(assetBundleName, new[] { assetBundleName });
                GetCacheAssetBundle(assetBundleName)?.callRes(assetBundleName, onCompleted);
                return;
            }

            var loveLegendInfo = new LoveLegendInfo(assetBundleName, onCompleted);

            //缓存AB堆信息
            CacheAssetBundle(assetBundleName, loveLegendInfo);

            // Checked once up front; it decides below whether the source file's size is recorded
            // through SetAssetBundleSize.
            var isFileLoadType = File.Exists(assetBundlePath);

            CrazyAsyKit.StartCoroutine(GetAssetBundleDependency(assetBundleName, () =>
            {
                if (isFileLoadType)
                {
                    CrazyAsyKit.StartCoroutine(LoadABFromFileAsync(assetBundlePath, "YOUR_BUNDLE_PASSWORD", bundle =>
                    {
                        if (bundle == null)
                        {
                            Debug.LogError("加载AssetBundle 失败：" + assetBundleName);
                            // ONLoaded is invoked with null before the entry is removed, so a
                            // later request starts a fresh load rather than finding the failed
                            // info.
                            GetCacheAssetBundle(assetBundleName)?.ONLoaded?.Invoke(null);
                            UnCacheAssetBundle(assetBundleName);
                            return;
                        }

                        // On success the cached info receives the bundle under this bundle's own
                        // name.
                        GetCacheAssetBundle(assetBundleName).onLoaded(assetBundleName, bundle);
                    }));
                }
                else
                {
                    CrazyAsyKit.StartCoroutine(LoadABFromFileAsync(assetBundlePath, "YOUR_BUNDLE_PASSWORD", bundle =>
                    {
                        if (bundle == null)
                        {
                            Debug.LogError("加载AssetBundle 失败：" + assetBundleName);
                            GetCacheAssetBundle(assetBundleName)?.ONLoaded?.Invoke(null);
                            UnCacheAssetBundle(assetBundleName);
                            return;
                        }

                        // This branch also records the source file's length on the info before
                        // handing over the bundle.
                        var loveLegendInfo = GetCacheAssetBundle(assetBundleName);
                        FileInfo fileInfo = new FileInfo(assetBundlePath);
                        loveLegendInfo.SetAssetBundleSize(fileInfo.Length);
                        loveLegendInfo.onLoaded(assetBundleName, bundle);
                    }));
                }
            }));
        }

        /// <summary>
        /// Coroutine form: stores [self, direct dependencies] in the dependency cache and loads
        /// each dependency in turn. action runs only after every dependency's completion callback
        /// has raised index; "ui/main" with direct dependencies common and fonts stores [ui/main,
        /// common, fonts] and waits for index to reach 2.
        /// </summary>
        private IEnumerator GetAssetBundleDependency(string assetBundleName, Action action)
        {
            assetBundleName = assetBundleName.ToLower();
            //获取AssetBundle依赖列表
            List<string> depends = new List<string>() { assetBundleName };
            depends.AddRange(GetABDependency(assetBundleName));
            int index = 0;
            //缓存依赖性
            CacheDependency(assetBundleName, depends.ToArray());
            //去掉和AssetBundle相同名字的依赖
            var allDepends = depends
                .Where(dependencyAbName => dependencyAbName != assetBundleName)
                .ToList();
            foreach (var dependencyAbName in allDepends)
            {
                // A dependency whose load is not awaited inline is counted only when its callback
                // fires, which is why the wait loop below is needed.
                yield return LoadDependencyAssetBundle(assetBundleName, dependencyAbName, _ => { index++; });
            }


            while (index != allDepends.Count)
            {
                yield return new WaitForEndOfFrame();
            }

            action?.Invoke();
        }

        /// <summary>
        /// Synchronous form of the coroutine above; each dependency is fully loaded before the next
        /// one starts.
        /// </summary>
        private void GetAssetBundleDependency(string assetBundleName)
        {
            assetBundleName = assetBundleName.ToLower();
            //获取AssetBundle依赖列表
            List<string> depends = new List<string>() { assetBundleName };
            depends.AddRange(GetABDependency(assetBundleName));

            //缓存依赖性
            CacheDependency(assetBundleName, depends.ToArray());
            //去掉和AssetBundle相同名字的依赖
            var allDepends = depends
                .Where(dependencyAbName => dependencyAbName != assetBundleName)
                .ToList();
            foreach (var dependencyAbName in allDepends)
            {
                LoadDependencyAssetBundleSync(assetBundleName, dependencyAbName);
            }
        }

        /// <summary>
        /// Loads one dependency on behalf of parentAssetBundleName. A cached dependency answers
        /// through callRes with the parent's name; otherwise a new info is cached and the bundle is
        /// decrypted and loaded. The parent name reaches onLoaded, and RecycleAssetBundleDependency
        /// later calls UnReferenced with that same name.
        /// </summary>
        private IEnumerator LoadDependencyAssetBundle(string parentAssetBundleName, string assetBundleName,
            UnityAction<AssetBundle> onCompleted)
        {
            assetBundleName = assetBundleName.ToLower();
            var assetBundlePath = GenerateAssetBundlePath(assetBundleName);


            CrazyAsyKit.StopAction(assetBundleName + "Unload");
            UnWaitUnload(assetBundleName);
            //检测是否已经缓存
            if (IsCacheAssetBundle(assetBundleName))
            {
                // The existing info is kept, and callRes receives the parent's name together with
                // the callback.
                CacheAssetBundle(assetBundleName, null, true);
                GetCacheAssetBundle(assetBundleName)?.callRes(parentAssetBundleName, onCompleted);
                yield break;
            }

            var loveLegendInfo = new LoveLegendInfo(assetBundleName, onCompleted);

            //缓存AB堆信息
            CacheAssetBundle(assetBundleName, loveLegendInfo);


            if (File.Exists(assetBundlePath))
            {
                // The dependency's own dependencies start in a separate coroutine that is not
                // awaited, while its own load is yielded, so the caller's loop waits for it.
                CrazyAsyKit.StartCoroutine(GetAssetBundleDependency(assetBundleName, null));
                yield return LoadABFromFileAsync(assetBundlePath, "YOUR_BUNDLE_PASSWORD", bundle =>
                {
                    if (bundle == null)
                    {
                        Debug.LogError("加载AssetBundle 失败：" + assetBundleName);
                        GetCacheAssetBundle(assetBundleName)?.ONLoaded?.Invoke(null);
                        UnCacheAssetBundle(assetBundleName);
                        return;
                    }

                    GetCacheAssetBundle(assetBundleName).onLoaded(parentAssetBundleName, bundle);
                });
            }
            else
            {
                // Here the load is started but not yielded, so the caller's loop moves on at once
                // and is released only when the callback fires.
                CrazyAsyKit.StartCoroutine(LoadABFromFileAsync(assetBundlePath, "YOUR_BUNDLE_PASSWORD", bundle =>
                {
                    if (bundle == null)
                    {
                        Debug.LogError("加载AssetBundle 失败：" + assetBundleName);
                        GetCacheAssetBundle(assetBundleName)?.ONLoaded?.Invoke(null);
                        UnCacheAssetBundle(assetBundleName);
                        return;
                    }

                    GetCacheAssetBundle(assetBundleName).onLoaded(parentAssetBundleName, bundle);
                }));
            }
        }

        /// <summary>
        /// Synchronous counterpart: recursively loads this dependency's own dependencies before
        /// decrypting and loading it. When its file is missing, the entry is removed and null is
        /// returned.
        /// </summary>
        private AssetBundle LoadDependencyAssetBundleSync(string parentAssetBundleName, string assetBundleName)
        {
            assetBundleName = assetBundleName.ToLower();
            var assetBundlePath = GenerateAssetBundlePath(assetBundleName);


            CrazyAsyKit.StopAction(assetBundleName + "Unload");
            UnWaitUnload(assetBundleName);
            //检测是否已经缓存
            if (IsCacheAssetBundle(assetBundleName))
            {
                CacheAssetBundle(assetBundleName, null, true);
                return GetCacheAssetBundle(assetBundleName)?.assetBundle;
            }

            var loveLegendInfo = new LoveLegendInfo(assetBundleName, null);

            //缓存AB堆信息
            CacheAssetBundle(assetBundleName, loveLegendInfo);


            if (File.Exists(assetBundlePath))
            {
                GetAssetBundleDependency(assetBundleName);
                var loadDecryptAssetBundle
                    = LoadDecryptAssetBundleSync(assetBundlePath, "");
                //设置AB包和引用
                loveLegendInfo.assetBundle = loadDecryptAssetBundle;
                return loadDecryptAssetBundle;
            }

            UnCacheAssetBundle(assetBundleName);
            return null;
        }

        /// <summary>
        /// The manifest gives only direct dependencies; deeper ones are reached through the
        /// recursion in the load methods.
        /// </summary>
        private string[] GetABDependency(string assetBundleName)
        {
            assetBundleName = assetBundleName.ToLower();
            return GetManifest().GetDirectDependencies(assetBundleName);
        }

        //检测缓存依赖性
        private bool IsCacheDependency(string assetBundleName)
        {
            if (_cacheDependencyDict == null || _cacheDependencyDict.Count == 0)
            {
                return false;
            }

            assetBundleName = assetBundleName.ToLower();
            return _cacheDependencyDict.ContainsKey(assetBundleName);
        }

        //检测缓存依赖性
        private bool IsOtherDependency(string assetBundleName)
        {
            // True if any cached dependency array contains the name, the bundle's own array
            // included; since every array starts with its owner's name, callers remove the
            // bundle's own entry first.
            assetBundleName = assetBundleName.ToLower();
            var result = false;
            if (_cacheDependencyDict == null || _cacheDependencyDict.Count == 0)
            {
                return false;
            }

            foreach (var Key in _cacheDependencyDict)
            {
                result = Key.Value.Contains(assetBundleName);
                if (result)
                {
                    break;
                }
            }

            return result;
        }

        //缓存依赖性
        private void CacheDependency(string assetBundleName, string[] assetBundleNameArray)
        {
            // Only the first array for a name is kept and later calls are ignored; the passed
            // array is lowercased in place, so the caller's array changes too.
            assetBundleName = assetBundleName.ToLower();
            if (!IsCacheDependency(assetBundleName))
            {
                for (int i = 0; i < assetBundleNameArray.Length; i++)
                {
                    assetBundleNameArray[i] = assetBundleNameArray[i].ToLower();  
                }
                _cacheDependencyDict.Add(assetBundleName, assetBundleNameArray);
            }
        }

        //取消缓存依赖性
        private void UnCacheDependency(string assetBundleName)
        {
            assetBundleName = assetBundleName.ToLower();
            if (IsCacheDependency(assetBundleName))
            {
                _cacheDependencyDict.Remove(assetBundleName);
            }
        }

        //取得缓存的依赖
        private string[] GetCacheDependency(string assetBundleName)
        {
            // Returns the stored array itself, or an empty array when none is cached, so callers
            // can loop without a null check.
            assetBundleName = assetBundleName.ToLower();
            var arr = new string[] { };

            if (IsCacheDependency(assetBundleName))
            {
                arr = _cacheDependencyDict[assetBundleName];
            }

            return arr;
        }

        //缓存AB包信息
        private void CacheAssetBundle(string assetBundleName, LoveLegendInfo assetBundleInfoV, bool isDependency = false)
        {
            // First registration wins; a second call for a cached name leaves the existing info in
            // place.
            assetBundleName = assetBundleName.ToLower();
            if (IsCacheAssetBundle(assetBundleName))
            {
                return;
            }

            _cacheAssetBundleInfoDict.Add(assetBundleName, assetBundleInfoV);
        }

        //取消缓存AB包信息
        private void UnCacheAssetBundle(string assetBundleName)
        {
            if (IsCacheAssetBundle(assetBundleName))
            {
                _cacheAssetBundleInfoDict.Remove(assetBundleName.ToLower());
            }
        }

        //获取AB包信息
        private LoveLegendInfo GetCacheAssetBundle(string assetBundleName)
        {
            // Null when the name is not cached; the lookup ignores case because keys are stored
            // lowercased.
            LoveLegendInfo result = null;
            if (IsCacheAssetBundle(assetBundleName))
            {
                result = _cacheAssetBundleInfoDict[assetBundleName.ToLower()];
            }

            return result;
        }

        //检测是否已经缓存AB包
        private bool IsCacheAssetBundle(string assetBundleName)
        {
            assetBundleName = assetBundleName.ToLower();
            if (_cacheAssetBundleInfoDict == null)
            {
                return false;
            }

            return _cacheAssetBundleInfoDict.ContainsKey(assetBundleName);
        }

        //等待卸载
        private bool WaitUnload(LoveLegendInfo assetBundleInfoV)
        {
            // Returns true without queueing when the bundle is already waiting or is a direct
            // dependency of a waiting bundle; otherwise it stamps the wait time, queues the info
            // and returns false.
            if (IsWaitUnload(assetBundleInfoV.assetBundleName))
            {
                return true;
            }

            assetBundleInfoV.UpdateWaitUnloadCurrentTime();
            _waitUnloadList.Add(assetBundleInfoV);

            return false;
        }


        //检测是否需要卸载
        private bool IsWaitUnloadKey(string assetBundleName)
        {
            //检测当前AssetBundle是否在等待卸载列表
            var flag = false;

            // Names are matched exactly, case included, against the queued infos.
            if (_waitUnloadList == null || _waitUnloadList.Count <= 0)
            {
                return false;
            }

            foreach (var item in _waitUnloadList)
            {
                if (item != null && !string.IsNullOrEmpty(item.assetBundleName) &&
                    item.assetBundleName.Equals(assetBundleName))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }


        private bool IsWaitUnload(string assetBundleName)
        {
            //检测其他AssetBundle依赖当前AssetBundle
            var flag = false;
            // Besides a direct match, returns true when any queued bundle lists this name among
            // its direct dependencies, read from the manifest rather than the dependency cache.
            if (_waitUnloadList == null || _waitUnloadList.Count == 0)
            {
                return false;
            }

            if (!IsWaitUnloadKey(assetBundleName))
            {
                foreach (var item in _waitUnloadList)
                {
                    if (item != null)
                    {
                        if (!string.IsNullOrEmpty(item.assetBundleName))
                        {
                            flag = GetABDependency(item.assetBundleName).Contains(assetBundleName);
                            if (flag)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                flag = true;
            }

            return flag;
        }

        //取消等待卸载
        private bool UnWaitUnload(string assetBundleName)
        {
            // Removes only the first matching info; the break right after Remove is required
            // because going on enumerating a list that was just changed throws.
            var flag = false;
            foreach (var t in _waitUnloadList)
            {
                if (t != null)
                {
                    if (t.assetBundleName.Equals(assetBundleName))
                    {
                        flag = _waitUnloadList.Remove(t);
                        break;
                    }
                }
            }

            return flag;
        }

        public void UnloadAssetBundle(string assetBundleName, bool ignoreDependency = false, int unloadWaitTime = 0,
            Action<bool> onCompleted = null)
        {
            // Reports false through onCompleted for an empty name, an uncached name or a null
            // info.
            if (string.IsNullOrEmpty(assetBundleName))
            {
                onCompleted?.Invoke(false);
                return;
            }

            //检测是否已经缓存AB包
            if (IsCacheAssetBundle(assetBundleName))
            {
                var loveLegendInfoV = GetCacheAssetBundle(assetBundleName);
                if (loveLegendInfoV == null)
                {
                    onCompleted?.Invoke(false);
                    return;
                }

                // A first request queues the info and goes on to schedule the unload. A request
                // for a bundle already queued, or needed by a queued one, only drops its
                // dependency entry and reports false, unless ignoreDependency forces scheduling.
                if (WaitUnload(loveLegendInfoV) && !ignoreDependency)
                {
                    var unloadFinishV = false;
                    UnCacheDependency(assetBundleName);
                    onCompleted?.Invoke(unloadFinishV);
                    return;
                }


                // The key name+"Unload" is the same one every load path passes to StopAction
                // before loading.
                CrazyAsyKit.StopAction(assetBundleName + "Unload");
                CrazyAsyKit.StartAction(assetBundleName + "Unload", () =>
                {
                    bool unloadDone = false;
                    // The cache is checked again when the action runs, since the entry may have
                    // been removed during the wait.
                    unloadDone = IsCacheAssetBundle(assetBundleName) &&
                                 UnloadAssetBundleInternal(assetBundleName, ignoreDependency);

                    UnWaitUnload(assetBundleName);
                    onCompleted?.Invoke(unloadDone);
                }, unloadWaitTime, 1);
            }
            else
            {
                onCompleted?.Invoke(false);
            }
        }

        /// <summary>
        /// Removes a bundle, then any dependency that no one else lists. Its own dependency entry
        /// is removed first. Unless dependencies are ignored, if another cached array still names
        /// the bundle, that entry is restored and false is returned with the bundle left loaded.
        /// </summary>
        private bool UnloadAssetBundleInternal(string assetBundleName, bool isIgnoreDependency = false,
            bool isThorough = false)
        {
            var loveLegendInfoV = GetCacheAssetBundle(assetBundleName);
            if (loveLegendInfoV == null)
            {
                return false;
            }

            var dependencyArray = GetCacheDependency(assetBundleName);


            // Must come before the IsOtherDependency check, since the bundle's own array starts
            // with its name and would always match.
            UnCacheDependency(assetBundleName);
            if (!isIgnoreDependency)
            {
                if (IsOtherDependency(assetBundleName))
                {
                    if (dependencyArray.Length > 0)
                    {
                        CacheDependency(assetBundleName, dependencyArray);
                    }
                    return false;
                }
            }

            UnCacheAssetBundle(assetBundleName);
            loveLegendInfoV.Unload(isThorough);
            // Decrypted copies are recorded under the path the load was given, so a bundle loaded
            // through GenerateAssetBundlePath has its temporary file deleted here.
            if (decryptAssetBundleDict.Remove(GenerateAssetBundlePath(assetBundleName), out var decryptedPath))
            {
                File.Delete(decryptedPath);
            }


            // Each dependency is unloaded only if, with this bundle's entry gone, no other cached
            // array names it. For example, main storing [main, common] with no other array listing
            // common also unloads common; recursion passes false, so dependencies are never
            // force-unloaded.
            foreach (var dependencyAbName in dependencyArray)
            {
                //去掉自己
                if (dependencyAbName != assetBundleName)
                {
                    if (!IsOtherDependency(dependencyAbName))
                    {
                        UnloadAssetBundleInternal(dependencyAbName, false, isThorough);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 资源不要使用该接口，部分类型资源不支持同步加载，资源使用请使用异步，拿到assetBundle后直接使用assetBundle.LoadAllAssets加载资源即可
        /// </summary>
        /// <param name="assetBundleName">资源路径</param>
        /// <param name="assetName"></param>
        /// <returns></returns>
        public T GetAsset<T>(string assetBundleName, string assetName) where T : UnityEngine.Object
        {
            // Blocks while the bundle and its dependencies decrypt and load, and returns null when
            // the bundle file is missing.
            var assetBundlePath = GenerateAssetBundlePath(assetBundleName);
            var assetBundle = GetAssetBundle(assetBundlePath, assetBundleName);
            return assetBundle != null ? assetBundle.LoadAsset<T>(assetName) : null;
        }

        public void GetAsset<T>(string assetBundleName, string assetName, UnityAction<T> onCompleted)
            where T : UnityEngine.Object
        {
            // When the bundle fails to load, the error is logged and onCompleted is never invoked.
            LoadAssetInternal(assetBundleName, bundle =>
            {
                if (bundle == null)
                {
                    Debug.LogError("加载AssetBundle 失败：" + assetBundleName);
                    return;
                }
                CrazyAsyKit.StartCoroutine(LoadAssetFromAssetBundle(bundle, assetName, onCompleted));
            });
        }

        /// <summary>
        /// Loads the manifest bundle straight from the root path plus "AssetBundles", without
        /// decryption. Dependency lookups need it, and if it has not run, GetManifest falls back to
        /// the same load and logs an error.
        /// </summary>
        public void InitManifest(string assetBundleManifestName, UnityAction<bool> onCompleted)
        {
            CrazyAsyKit.StopAction(assetBundleManifestName + "Unload");
            UnWaitUnload(assetBundleManifestName);
            var abPath = LegendFileKit.GetFilePath() + "AssetBundles";
            var assetBundle = AssetBundle.LoadFromFile(abPath);
            var assetBundleManifest = assetBundle.LoadAsset<AssetBundleManifest>("assetbundlemanifest");
            _manifest = assetBundleManifest;
            // Success means only that the manifest asset was found in that bundle.
            onCompleted?.Invoke(assetBundleManifest != null);
        }

        /// <summary>
        /// Drops one reference on the bundle and one on each of its cached dependencies, scheduling
        /// an UnloadWaitTime-delayed unload for any whose count is zero or below. onCompleted runs
        /// at once, whether or not the name was cached and before any unload happens.
        /// </summary>
        public void RecycleAssetBundle(string assetBundleName, UnityAction onCompleted = null)
        {
            if (IsCacheAssetBundle(assetBundleName))
            {
                var loveLegendInfo = GetCacheAssetBundle(assetBundleName);
                loveLegendInfo.UnReferenced(assetBundleName);
                RecycleAssetBundleDependency(assetBundleName, UnloadWaitTime);
                if (loveLegendInfo.GetReferenced() <= 0)
                {
                    UnloadAssetBundle(assetBundleName, false, UnloadWaitTime);
                }
            }

            onCompleted?.Invoke();
        }

        private void RecycleAssetBundleDependency(string abName, int waitTime)
        {
            // Dependencies are released under the parent's name, matching the name
            // LoadDependencyAssetBundle passed to onLoaded.
            var dependencyArray = GetCacheDependency(abName);
            if (dependencyArray.Length == 0)
                return;

            foreach (var dependencyAbName in dependencyArray)
            {
                //去掉自己
                if (dependencyAbName != abName)
                {
                    var loveLegendInfo = GetCacheAssetBundle(dependencyAbName);
                    if (loveLegendInfo != null)
                    {
                        loveLegendInfo.UnReferenced(abName);

                        if (loveLegendInfo.GetReferenced() <= 0)
                        {
                            UnloadAssetBundle(dependencyAbName, false, waitTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read once when the instance is built.
        /// </summary>
        private string _assetBundleRootPath = LegendFileKit.GetFilePath();


        private string GenerateAssetBundlePath(string assetBundleName, bool isMD5 = false, bool isManifest = false,
            bool isAddABSuffix = true)
        {
            var fullName = assetBundleName.ToLower();
            if (isMD5)
            {
                fullName = MD5String(fullName) + ".data";
            }

            var assetBundlePath = _assetBundleRootPath.Replace("file:///", "") + assetBundleName.ToLower();
            //添加AssetBundle路径和后缀名
            if (isAddABSuffix)
            {
                assetBundlePath += ".assetbundle";
            }

            if (isManifest)
            {
                File.Exists(assetBundlePath);
            }

            return assetBundlePath;
        }

        /// <summary>
        /// Hex-encodes the MD5 hash of the UTF-8 bytes as 32 lowercase characters, two per byte.
        /// </summary>
        private static string MD5String(string str)
        {
            using MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(Encoding.GetEncoding("utf-8").GetBytes(str));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }

            return sb.ToString();
        }

        public void RecycleAsset(string assetUrl, UnityAction onCompleted)
        {
            // The asset url is used directly as the bundle name.
            RecycleAssetBundle(assetUrl, onCompleted);
        }

        private AssetBundleManifest GetManifest()
        {
            // Fallback when InitManifest has not set the manifest: logs an error, then loads it
            // the same way.
            if (_manifest == null)
            {
                Debug.LogError("AssetBundleManifest is null");
                var abPath = LegendFileKit.GetFilePath() + "AssetBundles";
                var assetBundle = AssetBundle.LoadFromFile(abPath);
                var assetBundleManifest = assetBundle.LoadAsset<AssetBundleManifest>("assetbundlemanifest");
                _manifest = assetBundleManifest;
            }

            return _manifest;
        }
    }
}

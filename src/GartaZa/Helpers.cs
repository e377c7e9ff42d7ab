/*
 * Helpers for a FairyGUI and DOTween Unity UI. A singleton pool hands out fixed-size GLoader image
 * slots and, once its limit is reached, takes back the least recently used one. Alongside it sit
 * one-time DOTween setup, thin FairyGUI wrappers for timers, package URLs and the click sound, a
 * component that steps a particle system by real time, and PlayerPrefs accessors. Static routines
 * pick which live videos and pictures to fetch ahead of use and start a download only when the
 * local file is missing. StartDownload orders the videos from the live data dictionary that
 * InitializeLiveData rebuilds from config and saved progress.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FairyGUI;
using PrivoVel.Common.Base;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// Singleton pool of GLoaders, all sized to the last Init values. A loader is either queued
    /// idle in pool or listed in inUseLoaders, ordered from least to most recently handed out or
    /// touched.
    /// </summary>
    public class GLoaderPool
    {
        private static GLoaderPool _instance;
        /// <summary>
        /// Created lazily on first access through ??=, so Init can size and fill it afterwards.
        /// </summary>
        public static GLoaderPool Instance => (_instance ??= new GLoaderPool());

        private readonly Queue<GLoader> pool = new Queue<GLoader>();
        /// <summary>
        /// The first node is the eviction candidate and the last is the most recent; GetLoader
        /// appends and TouchLoader moves a loader to the end.
        /// </summary>
        private readonly LinkedList<GLoader> inUseLoaders = new LinkedList<GLoader>(); // 双向链表

        /// <summary>
        /// Once this many loaders are in use and the idle queue is empty, GetLoader takes back the
        /// oldest in-use loader instead of creating a new one.
        /// </summary>
        private int maxCount = 10;
        private int _width;
        private int _height;

        private bool _autoDisposeTexture = true;
        private GLoaderPool()
        {
        }

        // 提供初始化方法
        public void Init(GComponent parentObj, int maxPoolCount, int width, int height,
            bool autoDisposeTexture = true)
        {
            // The size fields are set before any loader is created because CreateLoader reads
            // them; loaders made before Init get the default 0 by 0 size.
            maxCount = maxPoolCount;
            _width = width;
            _height = height;
            _autoDisposeTexture = autoDisposeTexture;
            // Every loader from an earlier Init, idle or in use, is disposed before the queue is
            // refilled with maxPoolCount fresh hidden loaders.
            DisposeAll();
            for (int i = 0; i < maxCount; i++)
            {
                var loader = CreateLoader();
                pool.Enqueue(loader);
            }
        }

        private GLoader CreateLoader()
        {
            // Scales to the width and aligns to the top centre, and stays hidden until GetLoader
            // hands it out.
            var loader = new GLoader
            {
                fill = FillType.ScaleMatchWidth,
                align = AlignType.Center,
                verticalAlign = VertAlignType.Top,
                visible = false
            };
            loader.SetSize(_width, _height);
            return loader;
        }

        public GLoader GetLoader()
        {
            GLoader loader = null;

            // Selection order: an idle loader first, then eviction of the least recently used one
            // when the in-use count has reached maxCount, otherwise a new loader. Example:
            // maxCount 2, both in use, queue empty: the first-listed loader is cleared and handed
            // out again, so its earlier holder now shares the same object.
            if (pool.Count > 0)
            {
                loader = pool.Dequeue();
            }
            else if (inUseLoaders.Count >= maxCount)
            {
                loader = inUseLoaders.First.Value;
                inUseLoaders.RemoveFirst();
                RecycleLoader(loader);
                Debug.Log("[LRU回收] 回收并复用一个 Loader");
            }
            else
            {
                loader = CreateLoader();
            }

            // Every loader handed out goes to the most recent end, so it is the last to be
            // evicted.
            inUseLoaders.AddLast(loader);
            loader.visible = true;
            return loader;
        }

        public void ReturnLoader(GLoader loader)
        {
            if (loader == null) return;
            // Linear search of the list. Returning the same loader a second time, or returning one
            // the pool did not hand out, only logs a warning and queues nothing.
            if (inUseLoaders.Contains(loader))
            {
                inUseLoaders.Remove(loader);
                RecycleLoader(loader);
                pool.Enqueue(loader);
            }
            else
            {
                Debug.LogWarning("尝试归还未分配的 GLoader");
            }
        }

        /// <summary>
        /// The texture is disposed only when autoDisposeTexture is set. The url and texture are
        /// cleared and the loads still on their way are dropped either way, so a reused loader
        /// never shows the previous image.
        /// </summary>
        private void RecycleLoader(GLoader loader)
        {
            TextureHelper.CancelLoad(loader);
            if (_autoDisposeTexture && loader.texture != null)
            {
                loader.texture.Dispose(); // 如果你有引用计数管理，这里不要强制Destroy
            }

            loader.url = null;
            loader.texture = null;
            loader.visible = false;
        }

        public void TouchLoader(GLoader loader)
        {
            // Only in-use loaders are moved to the most recent end; null or idle loaders are
            // ignored.
            if (loader == null || !inUseLoaders.Contains(loader)) return;
            inUseLoaders.Remove(loader);
            inUseLoaders.AddLast(loader);
        }

        public bool IsFromPool(GLoader loader)
        {
            // True for idle and in-use loaders alike; both checks are linear scans.
            return inUseLoaders.Contains(loader) || pool.Contains(loader);
        }

        public int GetPoolCount() => pool.Count;
        public int GetInUseCount() => inUseLoaders.Count;

        public void DisposeAll()
        {
            // In-use loaders still held by callers are disposed as well, so they must not be used
            // after this call.
            foreach (var loader in pool)
            {
                loader?.Dispose();
            }

            foreach (var loader in inUseLoaders)
            {
                loader?.Dispose();
            }

            pool.Clear();
            inUseLoaders.Clear();
        }
    }

    public static class DOTweenHelper
    {
        /// <summary>
        /// 初始化DOTween
        /// </summary>
        public static void Init()
        {
            // Init may return null, so capacity goes through ?. and is then set again directly,
            // leaving 1024 tweeners and 1024 sequences either way.
            DOTween.Init()?.SetCapacity(1024, 1024);
            DOTween.SetTweensCapacity(1024, 1024);
            // These defaults apply to tweens created afterwards that set no ease of their own.
            DOTween.defaultEaseType = Ease.Linear;
            DOTween.defaultEaseOvershootOrAmplitude = 1.70158f;
            DOTween.defaultEasePeriod = 0;
            DOTween.logBehaviour = LogBehaviour.Verbose;
        }
    }

    public static class FGUIHelper
    {
        /// <summary>
        /// 添加定时回调并支持参数 回调函数建议设置成public 否则依赖使用会有问题
        /// </summary>
        /// <param name="interval">时间间隔 如 50毫秒</param>
        /// <param name="repeat">重复次数 如果小于等于0表示无限重复</param>
        /// <param name="callback">回调函数</param>
        /// <param name="callbackParam">回调函数参数</param>
        public static void AddFguiTimer(float interval, int repeat, TimerCallback callback, object callbackParam)
        {
            // Hands the callback to FairyGUI's shared Timers instance, which passes callbackParam
            // back on each call.
            Timers.inst.Add(interval, repeat, callback, callbackParam);
        }

        /// <summary>
        /// 根据资源名称动态设置GLoader的资源
        /// </summary>
        /// <param name="gLoader">GLoader</param>
        /// <param name="pkgName">package的name</param>
        /// <param name="resName">执行package下的资源名称</param>
        /// <returns></returns>
        public static string SetGLoaderUrl(GLoader gLoader, string pkgName, string resName)
        {
            // GetItemURL returns null when the package or item is not found. The loader's url is
            // then left as it was and null is returned; otherwise the URL is assigned and also
            // returned.
            string resURI = UIPackage.GetItemURL(pkgName, resName);
            return resURI != null ? gLoader.url = resURI : null;
        }

        /// <summary>
        /// 播放点击音效
        /// </summary>
        public static void PlayClickSound()
        {
            // Plays only when a button sound is configured and has a native clip, at the
            // configured volume scale.
            if (UIConfig.buttonSound != null && UIConfig.buttonSound.nativeClip != null)
            {
                Stage.inst.PlayOneShotSound(UIConfig.buttonSound.nativeClip, UIConfig.buttonSoundVolumeScale);
            }
        }
    }

    /// <summary>
    /// UI特效用 不随Timescale变化而变化 
    /// </summary>
    public class ParticleUnscaledTime : MonoBehaviour
    {
        /// <summary>
        /// Real time of the previous step, from Time.realtimeSinceStartup, which ignores
        /// Time.timeScale.
        /// </summary>
        float lastTime;
        /// <summary>
        /// Taken from the same GameObject in Awake, so that object needs a ParticleSystem.
        /// </summary>
        ParticleSystem particle;

        void Awake()
        {
            InitData();
        }

        void Update()
        {
            OnUpdateParticleTime();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        void InitData()
        {
            particle = GetComponent<ParticleSystem>();
            // Starting from Awake's time makes the first step cover only the time since Awake.
            lastTime = Time.realtimeSinceStartup;
        }

        void OnUpdateParticleTime()
        {
            float nowTime = Time.realtimeSinceStartup;
            float dt = nowTime - lastTime;
            // Advances the system and its children by the real-time delta without restarting, so
            // it keeps moving when timeScale is 0 or changed. Example: frames 0.016 s apart
            // advance it 0.016 s at any timeScale.
            particle.Simulate(dt, true, false);
            lastTime = nowTime;
        }
    }

    public static class PlayerPrefsKit
    {
        public static void WriteInt(string key, int data)
        {
            PlayerPrefs.SetInt(key, data);
        }

        public static void WriteBool(string key, bool data)
        {
            // False is stored as 2, not 0. ReadBool returns true only for 1, so a stored false, or
            // any other number, reads as false.
            PlayerPrefs.SetInt(key, data ? 1 : 2);
        }

        public static void WriteString(string key, string data)
        {
            PlayerPrefs.SetString(key, data);
        }

        public static void WriteObject(string key, object data)
        {
            // Stored as a JSON string under the key.
            string json = PrivoVel.Common.Helper.SerializeHelper.ToJson(data);
            PlayerPrefs.SetString(key, json);
        }

        public static bool ReadBool(string key, bool defalutValue = false)
        {
            // The default applies only when the key is absent; a present key is decided by the
            // stored int alone.
            if (!HasKey(key)) return defalutValue;
            return PlayerPrefs.GetInt(key) == 1;
        }

        public static string ReadString(string key)
        {
            // Returns an empty string when the key is absent.
            return PlayerPrefs.GetString(key, string.Empty);
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }
    }

    public static class PreDownloadManager
    {
        /// <summary>
        /// Limit on video downloads running at once in DownloadVideosCoroutine; at 1 they run
        /// strictly one after another.
        /// </summary>
        private const int MaxConcurrentDownloads = 1;

        public static void InitializeLiveData()
        {
            List<Live> liveConfigList = ConfigSystem.GetLiveConfig();
            UnityEngine.Debug.Log($"[预下载视频 数据初始化]-0-----{DataMgr.LiveDataDic.Value.Count}");
            Dictionary<int, LiveData> LiveDataDicTemp = new Dictionary<int, LiveData>();
            // Rebuilds the dictionary by config position. An entry is kept only if its progress is
            // above 0 after GetLiveDataByIndex has raised it to the config value, and entries at
            // positions past the config are dropped.
            for (int i = 0; i < liveConfigList.Count; i++)
            {
                LiveData data = GetLiveDataByIndex(liveConfigList[i],i);
                if (data.progress>0)
                {
                    LiveDataDicTemp[i] = data;
                } 
            }
            UnityEngine.Debug.Log($"[预下载视频 数据初始化]--1----- {LiveDataDicTemp.Count}");
           DataMgr.LiveDataDic.Value= LiveDataDicTemp;

        }

        /// <summary>
        /// Returns the saved entry for position i, or a new one starting at the config progress,
        /// and then raises progress to at least the configured value. Example: config Progress 40
        /// and AD 3 give a new entry with Singleprogress (100 - 40) / 3 = 20; a saved entry at 25
        /// is lifted to 40, and one at 70 is left as it is.
        /// </summary>
        public static LiveData GetLiveDataByIndex(Live liveConfig,int i)
        {
            LiveData Data;
            DataMgr.LiveDataDic.Value.TryGetValue(i, out Data);
            if (Data == null)
            {
                Data = new LiveData
                {
                    progress = liveConfig.Progress,
                    AD_num = 0,
                    Singleprogress = (100 - liveConfig.Progress) / liveConfig.AD
                };
            }
            if (Data.progress < liveConfig.Progress)
            {
                Data.progress = liveConfig.Progress;
            }
            return Data;
        }


        public static void StartDownload()
        {

            // Runs the download loop as a coroutine through CrazyAsyKit and returns at once.
            CrazyAsyKit.StartCoroutine(DownloadVideosCoroutine());
        } 

        private static IEnumerator DownloadVideosCoroutine()
        {
            List<Live> liveConfigList = ConfigSystem.GetLiveConfig();
            Dictionary<int, LiveData> LiveDataDic = DataMgr.LiveDataDic.Value;

            // 1. 优先添加 已经达成观看广告或解锁的视频
            List<string> nameList = new List<string>();
            // Keys are config positions, and keys at or past the config count are skipped.
            // Example: config names A to J with progress at keys 2 and 5 give C and F, and step 2
            // then adds A, B, D, E, G and H.
            foreach (var kvp in LiveDataDic)
            {
                int key = kvp.Key;
                var value = kvp.Value;
                if (value.progress > 0 && key < liveConfigList.Count)
                {
                    nameList.Add(liveConfigList[key].Name);
                }
            }
            UnityEngine.Debug.Log("[init down video]---1---nameList----------" + Newtonsoft.Json.JsonConvert.SerializeObject(nameList));

            // 2. 按照配置中的顺序再追加最多 6 个（不重复）
            int needCount = 6;
            {
                int added = 0;
                // Stops after six new names or at the end of the config, whichever comes first.
                for (int i = 0; i < liveConfigList.Count && added < needCount; i++)
                {
                    if (!nameList.Contains(liveConfigList[i].Name))
                    {
                        nameList.Add(liveConfigList[i].Name);
                        added++;
                    }
                }
            }

            // 3. 输出最终的 nameList
            UnityEngine.Debug.Log("[init down video]---2---nameList----------" + Newtonsoft.Json.JsonConvert.SerializeObject(nameList));
            int runningCount = 0;

            foreach (string name in nameList)
            {

                // Only names without an .enc file under LiveVideos are fetched.
                string localPath = Path.Combine(TextureHelper.getResPath(), "LiveVideos", name + ".enc");
                Debug.Log($"[预下载 视频 路径]-------localPath====" + localPath);
                if (!File.Exists(localPath))
                {
                    Debug.Log($"[开始预下载 视频 ]---------------");
                    // Waits frame by frame for a free slot. runningCount is shared with the
                    // completion callbacks through the closure.
                    while (runningCount >= MaxConcurrentDownloads)
                    {
                        yield return null;
                    }
                    runningCount++;
                    CrazyAsyKit.StartCoroutine(DownloadSingleVideoCoroutine(name, () =>
                    {
                        runningCount--;
                    }));
                }
            }

            // Holds the coroutine until every download it started has reported back.
            while (runningCount > 0)
            {
                yield return null;
            }

            UnityEngine.Debug.Log("[init down video]---All downloads finished---");
        }

        private static IEnumerator DownloadSingleVideoCoroutine(string name, Action onComplete)
        {
            // Set by the local callback, which captures it, so the loop below ends once the
            // manager reports the path.
            bool isDone = false;
            LiveVideoManager.Instance.GetVideoLocalPath(name, SetTexture, false, 3);
            // If the callback never fires, this coroutine never finishes and the outer loop keeps
            // waiting on its slot.
            while (!isDone)
            {
                yield return null;
            }
            void SetTexture(string tex)
            {
                UnityEngine.Debug.Log("[init down video]----------------" + name);
                isDone = true;
            }
            // Runs only after the callback and releases the slot in DownloadVideosCoroutine.
            onComplete?.Invoke();
        }

        public static void StartDownloadSecretPicture()
        {
            List<SecretAlbums> secretConfig = ConfigSystem.GetSecretAlbumsConfig();
            List<int> SecretUnlockList = DataMgr.SecretUnlockList.Value;
            List<string> nameList = new List<string>();
            // Takes the Secret config entries at positions 0 up to the unlock list's count,
            // skipping null entries and repeated names.
            for (int i = 0; i < SecretUnlockList.Count; i++)
            {
                if (secretConfig[i] != null && !nameList.Contains(secretConfig[i].Name))
                {
                    nameList.Add(secretConfig[i].Name);
                }
            }
            UnityEngine.Debug.Log("[init down picture Secret]---1---nameList----------" + Newtonsoft.Json.JsonConvert.SerializeObject(nameList));

            // 2. 按照配置中的顺序再追加最多 6 个（不重复）
            int needCount = 6;
            {
                int added = 0;
                // Same rule as for videos: at most six more names, in config order.
                for (int i = 0; i < secretConfig.Count && added < needCount; i++)
                {
                    if (!nameList.Contains(secretConfig[i].Name))
                    {
                        nameList.Add(secretConfig[i].Name);
                        added++;
                    }
                }
            }

            // 3. 输出最终的 nameList
            UnityEngine.Debug.Log("[init down picture Secret]---2---nameList----------" + Newtonsoft.Json.JsonConvert.SerializeObject(nameList));

            foreach (string name in nameList)
            {
                string localPath = Path.Combine(TextureHelper.getResPath(), "SecretAlbums", name + ".jpg");
                Debug.Log($"[预下载 Secret 路径]-------localPath====" + localPath);
                if (!File.Exists(localPath))
                {
                    Debug.Log($"[开始预下载 Secret ]---------------");

                    // Starts each missing download at once, with no limit and no target loader;
                    // the callback only logs.
                    TextureHelper.SetImgLoader(null, name, SetTexture, "SecretAlbums/", "SecretAlbums", false, false, false);
                }
                // Declared inside the loop, so each callback captures its own name.
                void SetTexture(NTexture tex)
                {
                    UnityEngine.Debug.Log("[init down Secret picture]----------------" + name);
                }
            }
        }

        public static void StartDownloadAlbumsPicture()
        {
            int Free_Alubum_0 = PlayerPrefs.GetInt("Free_Alubum_0", -1);
            int Free_Alubum_1 = PlayerPrefs.GetInt("Free_Alubum_1", -1);

            int AD_Alubum = PlayerPrefs.GetInt("AD_Alubum", -1);
            int Spec_Alubum = PlayerPrefs.GetInt("Spec_Alubum", -1);
            int Vip_Alubum = PlayerPrefs.GetInt("Vip_Alubum", -1);
            // Runs only while no first free album is saved. Once it has been chosen and saved,
            // later calls return without choosing or downloading anything.
            if (Free_Alubum_0 >= 0)
            {
                return;
            }
                List<FreeImageLibrary> freeImageConfigList = ConfigSystem.GetFreeImageConfig();
                List<ADImageLibrary> ADimageConfigList = ConfigSystem.GetADImageConfig();
                List<SpecialImageLibrary> specialImageConfigList = ConfigSystem.GetSpecialImageConfig();
                List<VIPImageLibrary> VIPImageConfigList = ConfigSystem.GetVIPImageConfig();
                List<int> freeConfigIndex = new List<int>();
                List<int> AdConfigIndex = new List<int>();
                List<int> specialConfigIndex = new List<int>();
                List<int> VipConfigIndex = new List<int>();
                // 遍历所有已解锁的内容
                for (int i = 0; i < DataMgr.LevelUnlockListNew.Value.Count; i++)
                {

                    // Unlocked entries are split by type 0 to 3 into free, AD, special and VIP
                    // lists of config indexes.
                    if (DataMgr.LevelUnlockListNew.Value[i].type == 0)
                    {
                        freeConfigIndex.Add(DataMgr.LevelUnlockListNew.Value[i].config_index);
                    }
                    else if (DataMgr.LevelUnlockListNew.Value[i].type == 1)
                    {
                        AdConfigIndex.Add(DataMgr.LevelUnlockListNew.Value[i].config_index);
                    }
                    else if (DataMgr.LevelUnlockListNew.Value[i].type == 2)
                    {
                        specialConfigIndex.Add(DataMgr.LevelUnlockListNew.Value[i].config_index);

                    }
                    else if (DataMgr.LevelUnlockListNew.Value[i].type == 3)
                    {
                        VipConfigIndex.Add(DataMgr.LevelUnlockListNew.Value[i].config_index);

                    }
                }
                // Picks a random free album id that is not unlocked, or any free id when all of
                // them are unlocked.
                if (Free_Alubum_0 < 0)
                {
                    var levelIds = new HashSet<int>(freeConfigIndex);  // HashSet加速查找
                    // The int form of Random.Range excludes its upper bound, so the index stays
                    // inside the list. Example: 5 available entries give an index from 0 to 4.
                    var availableList = ConfigSystem.GetFreeImageConfig()
                   .Where(x => !levelIds.Contains(x.id))
                   .ToList();  // 立即执行查询，避免可变时修改

                    if (availableList.Count > 0)
                    {
                        Free_Alubum_0 = availableList[UnityEngine.Random.Range(0, availableList.Count)].id;
                    }
                    else
                    {
                        Free_Alubum_0 = ConfigSystem.GetFreeImageConfig()[UnityEngine.Random.Range(0, ConfigSystem.GetFreeImageConfig().Count)].id;


                }
                // Adding the pick here keeps the second free album from repeating the first,
                // unless every free id is taken. Example: ids 0 to 3, with 1 unlocked and 2 picked
                // first, leave 0 and 3 for the second.
                freeConfigIndex.Add(Free_Alubum_0);
                UnityEngine.Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(availableList) + ",,,,,,,,,,,,,,,,,,,,");
            }
            // The second free album is chosen only if none was saved; a saved one is kept.
            if (Free_Alubum_1 < 0)
            {
                var levelIds = new HashSet<int>(freeConfigIndex);  // HashSet加速查找
                    var availableList = ConfigSystem.GetFreeImageConfig()
                   .Where(x => !levelIds.Contains(x.id))
                   .ToList();  // 立即执行查询，避免可变时修改

                    if (availableList.Count > 0)
                    {
                        Free_Alubum_1 = availableList[UnityEngine.Random.Range(0, availableList.Count)].id;
                    }
                    else
                    {
                        Free_Alubum_1 = ConfigSystem.GetFreeImageConfig()[UnityEngine.Random.Range(0, ConfigSystem.GetFreeImageConfig().Count)].id;
                    }
                    UnityEngine.Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(availableList) + ",,,,,,,,,,,,,,,,,,,,");
                }
            // The AD, special and VIP slots follow the same rule against their own unlocked lists.
            if (AD_Alubum < 0)
            {
                var levelIds = new HashSet<int>(AdConfigIndex);  // HashSet加速查找
                var availableList = ConfigSystem.GetADImageConfig()
               .Where(x => !levelIds.Contains(x.id))
               .ToList();  // 立即执行查询，避免可变时修改

                if (availableList.Count > 0)
                {
                    AD_Alubum = availableList[UnityEngine.Random.Range(0, availableList.Count)].id;
                }
                else
                {
                    AD_Alubum = ConfigSystem.GetADImageConfig()[UnityEngine.Random.Range(0, ConfigSystem.GetADImageConfig().Count)].id;


                }
                UnityEngine.Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(availableList) + ",,,,,,,,,,,,,,,,,,,,");
            }
            if (Spec_Alubum < 0)
            {
                var levelIds = new HashSet<int>(specialConfigIndex);  // HashSet加速查找
                var availableList = ConfigSystem.GetSpecialImageConfig()
               .Where(x => !levelIds.Contains(x.id))
               .ToList();  // 立即执行查询，避免可变时修改

                if (availableList.Count > 0)
                {
                    Spec_Alubum = availableList[UnityEngine.Random.Range(0, availableList.Count)].id;
                }
                else
                {
                    Spec_Alubum = ConfigSystem.GetSpecialImageConfig()[UnityEngine.Random.Range(0, ConfigSystem.GetSpecialImageConfig().Count)].id;
                }
                UnityEngine.Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(availableList) + ",,,,,,,,,,,,,,,,,,,,");
            }
            if (Vip_Alubum < 0)
            {
                var levelIds = new HashSet<int>(VipConfigIndex);  // HashSet加速查找
                var availableList = ConfigSystem.GetVIPImageConfig()
               .Where(x => !levelIds.Contains(x.id))
               .ToList();  // 立即执行查询，避免可变时修改

                if (availableList.Count > 0)
                {
                    Vip_Alubum = availableList[UnityEngine.Random.Range(0, availableList.Count)].id;
                }
                else
                {
                    Vip_Alubum = ConfigSystem.GetVIPImageConfig()[UnityEngine.Random.Range(0, ConfigSystem.GetVIPImageConfig().Count)].id;

                }
                UnityEngine.Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(availableList) + ",,,,,,,,,,,,,,,,,,,,");
            }
            // All five values are saved, including ones read back unchanged, so later calls return
            // at the early check.
            UnityEngine.PlayerPrefs.SetInt("Free_Alubum_0", Free_Alubum_0);
            UnityEngine.PlayerPrefs.SetInt("Free_Alubum_1", Free_Alubum_1);

            UnityEngine.PlayerPrefs.SetInt("AD_Alubum", AD_Alubum);
            UnityEngine.PlayerPrefs.SetInt("Spec_Alubum", Spec_Alubum);
            UnityEngine.PlayerPrefs.SetInt("Vip_Alubum", Vip_Alubum);
            // 2. 准备下载列表
            List<string> nameList  =new List<string>{
             freeImageConfigList[Free_Alubum_0].Name,
             freeImageConfigList[Free_Alubum_1].Name,
                           ADimageConfigList[AD_Alubum].Name,
               specialImageConfigList[Spec_Alubum].Name,
                 VIPImageConfigList[Vip_Alubum].Name};


            // Each saved id is used as a position in its config list to get the album name.
            UnityEngine.Debug.Log("[init down picture Album]---1---nameList----------" + Newtonsoft.Json.JsonConvert.SerializeObject(nameList));

            // 3. 输出最终的 nameList
            UnityEngine.Debug.Log("[init down picture Album]---2---nameList----------" + Newtonsoft.Json.JsonConvert.SerializeObject(nameList));

            UnityEngine.Debug.Log("[init down picture Album]---3---nameList----------" + Newtonsoft.Json.JsonConvert.SerializeObject(nameList));
            foreach (string name in nameList)
            {
               
                string localPath = Path.Combine(TextureHelper.getResPath(), "LevelAlbums", name + ".jpg");

                Debug.Log($"[预下载 Albums 路径]-------localPath====" + localPath);
                // Only albums without a local jpg under LevelAlbums are requested.
                if (!File.Exists(localPath))
                {
                    Debug.Log($"[开始预下载 Albums ]--------------name-"+name);
                    // Each missing picture starts downloading at once with no target loader; the
                    // callback only logs.
                    TextureHelper.SetImgLoader(null, name, SetTexture, "LevelAlbums/", "LevelAlbums", false, false, false);
                }
                void SetTexture(NTexture tex)
                {
                    UnityEngine.Debug.Log("[init down Album picture]----------------" + name); 
                }
            }
        }
        public static void StartDownloadLivePicture()
        {
            List<Live> liveConfig = ConfigSystem.GetLiveConfig();
            List<int> SecretUnlockList = DataMgr.SecretUnlockList.Value;
            List<string> nameList = new List<string>();
            // Takes every live config entry, skipping nulls and repeated names.
            for (int i = 0; i < liveConfig.Count; i++)
            {
                if (liveConfig[i] != null && !nameList.Contains(liveConfig[i].Name))
                {
                    nameList.Add(liveConfig[i].Name);
                }
            }
            UnityEngine.Debug.Log("[init down picture LiveCover]---1---nameList----------" + Newtonsoft.Json.JsonConvert.SerializeObject(nameList));

            foreach (string name in nameList)
            {
                // A cover counts as present when name_cover.jpg exists under LiveVideoCovers; the
                // same _cover suffix is passed to SetImgLoader.
                string localPath = Path.Combine(TextureHelper.getResPath(), "LiveVideoCovers", name + "_cover.jpg");
                Debug.Log($"[预下载 Secret 路径]-------localPath====" + localPath);
                if (!File.Exists(localPath))
                {
                    Debug.Log($"[开始预下载 Secret ]---------------");

                    TextureHelper.SetImgLoader(null, name + "_cover", SetTexture, "LiveAlbums/", "LiveVideoCovers", false, false, false);
                }
                void SetTexture(NTexture tex)
                {
                    UnityEngine.Debug.Log("[init down VideoCovers picture]----------------" + name);
                }
            }
        }
    }
}

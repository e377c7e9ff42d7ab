using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using FairyGUI;
using GartaZa;
using PrivoVel.Common.Base;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Video;
using Debug = UnityEngine.Debug;

public class TextureHelper
{
    private static Dictionary<string, NTexture> nTexturesDic = new Dictionary<string, NTexture>();

    private static Dictionary<int, NTexture> avatarNTexturesDic = new Dictionary<int, NTexture>();

    private static Dictionary<int, NTexture> galleryNTexturesDic = new Dictionary<int, NTexture>();
    public static string imgUrl = "";

    // =========================
    // 普通队列
    // =========================
    static Queue<DownloadTask> normalQueue = new Queue<DownloadTask>();
    static Coroutine normalCoroutine;

// =========================
    // 优先级队列
    // =========================
    static Queue<DownloadTask> priorityQueue = new Queue<DownloadTask>();
    static Coroutine priorityCoroutine;

// 并发控制：最多同时下载几个
    static int maxPriorityConcurrent = 3;
    static int priorityRunning = 0;

    private class DownloadTask
    {
        public Action<NTexture> Callback;
        public string FileName;
        public string Folder;
        public GLoader Loader;
        public string LocalFolder;
        public bool IsGameBg;
    }

// ================================
    // 立即加载（普通队列）
    // ================================
    public static void GetNTexture(string path, string name, UnityEngine.Events.UnityAction<NTexture> action)
    {
        NTexture spr;
        if (!nTexturesDic.TryGetValue(path + name, out spr))
        {
            try
            {
                LoadKit.Instance.LoadSprite(path, name, (sprite) =>
                {
                    if (sprite != null)
                    {
                        spr = new NTexture(sprite);
                        action?.Invoke(spr);
                        nTexturesDic.TryAdd(path + name, spr);
                    }
                }, true);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
        else
        {
            action?.Invoke(spr);
        }
    }

    public static void GetItemIcon(int itemId, UnityEngine.Events.UnityAction<NTexture> action = null)
    {
        string path = "Atlas.Item";
        string item = itemId.ToString();
        if (itemId == 102 || itemId == 106)
        {
            item += "_normal";
        }
        
        TextureHelper.GetNTexture(path, item, action);
    }

    public static IEnumerator GetGalleryFromNet(int imageID, Action<bool> action = null)
    {
        if (imageID == 0)
        {
            action?.Invoke(true);
            yield break;
        }

        string imgURL = String.Format("{0}gallery/{1}.jpg", LoginKit.Instance.LoginModel.CdnURL, imageID);
        yield return GetTextureFromNet("Gallery", imageID, imgURL, action);
    }

    public static string GetBankIconUrl(string icon_name)
    {
        return string.Format("ui://G002_main/{0}", icon_name);
    }

    /// <summary>
    /// 获取相册内容 无缓存即下载
    /// </summary>
    /// <param name="imageID"></param>
    /// <param name="action"></param>
    public static void GetGalleryLocal(int imageID, Action<NTexture> action)
    {
        NTexture nTexture;
        if (!galleryNTexturesDic.TryGetValue(imageID, out nTexture))
        {
            string path = String.Format("Gallery/{0}", imageID);
            if (!Resources.Load("Atlas/" + path))
            {
                CrazyAsyKit.StartCoroutine(GetGalleryFromNet(imageID, (isSuccess) =>
                {
                    if (isSuccess)
                    {
                        CrazyAsyKit.StartCoroutine(GetLocalTexture(path + ".jpg", (texture) =>
                        {
                            if (texture == null)
                            {
                                action?.Invoke(null);
                                return;
                            }

                            NTexture spr = new NTexture(texture);
                            galleryNTexturesDic.TryAdd(imageID, spr);
                            action?.Invoke(spr);
                        }));
                    }
                    else
                    {
                        action?.Invoke(null);
                    }
                }));
            }
            else
            {
                Texture resTexture = Resources.Load<Texture>("Atlas/" + path);
                NTexture resNTexture = resTexture != null ? new NTexture(resTexture) : null;
                if (resNTexture != null)
                {
                    galleryNTexturesDic.TryAdd(imageID, resNTexture);
                }
                action?.Invoke(resNTexture);
            }
        }
        else
        {
            action?.Invoke(nTexture);
        }
    }

    private static IEnumerator GetLocalTexture(string imagePath, Action<Texture> action)
    {
        var dataPath = Application.persistentDataPath + "/" + imagePath;
        FileInfo fileInfo = new FileInfo(dataPath);
        if (fileInfo.Exists)
        {
            string filePath = "file://" + dataPath;
            UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(filePath);
            yield return uwr.SendWebRequest();
            switch (uwr.result)
            {
                case UnityWebRequest.Result.ConnectionError:
                case UnityWebRequest.Result.ProtocolError:
                    action?.Invoke(null);
                    yield break;
                default:
                    Texture2D bgTexture = DownloadHandlerTexture.GetContent(uwr);
                    action?.Invoke(bgTexture);
                    break;
            }
        }
        else
        {
            action?.Invoke(null);
            yield break;
        }
    }

    public static string getResPath()
    {
        if (!StringExtend.IsNullOrWhiteSpace(DataMgr.curResVersion.Value))
        {
            if (DataMgr.curResVersion.Value != ConfigSystem.GetConfigResVersion())
            {
                string oldResPath = Path.Combine(Application.persistentDataPath, DataMgr.curResVersion.Value);
                if (Directory.Exists(oldResPath))
                {
                    Directory.Delete(oldResPath, true);
                }
                DataMgr.curResVersion.Value = ConfigSystem.GetConfigResVersion();
            }
        }
        else
        {
            if (StringExtend.IsNullOrWhiteSpace(DataMgr.curResVersion.Value))
            {
                DataMgr.curResVersion.Value = ConfigSystem.GetConfigResVersion();
            }
        }
        if(StringExtend.IsNullOrWhiteSpace(ConfigSystem.GetConfigResVersion()))
        {
            Debug.LogError("获取资源路径失败");
            return Application.persistentDataPath;
        }

        return Path.Combine(Application.persistentDataPath, ConfigSystem.GetConfigResVersion());
    }

    // The screens' short form: a picture of the CDN folder abName, kept in the local folder defaultABName.
    public static void SetImgLoader(GLoader loader, string fileName, string abName = "LevelAlbums/", string defaultABName = "LevelAlbums", bool isCachUIRes = false)
    {
        SetImgLoader(loader, fileName, null, abName, defaultABName);
    }

    public static void SetImgLoader(
        GLoader loader,
        string fileName,
        Action<NTexture> callback,
        string folder,
        string localFolder,
        bool priority = true,
        bool isLoad = false,
        bool isGameBg = false)
    {
        string resPath = getResPath();

        string localPath = Path.Combine(resPath, localFolder, fileName + ".jpg");

        if (File.Exists(localPath))
        {
            Debug.Log($"[SetImgLoader] 本地存在，直接加载 {fileName} localPath：{localPath}");
            CrazyAsyKit.StartCoroutine(LoadTexture(fileName, loader, callback, localFolder, isGameBg));
            return;
        }

        if (isLoad)
        {
            Debug.Log($"[SetImgLoader] 兼容老逻辑，直接加载 {fileName}");
            return;
        }

        // 下载任务
        DownloadTask task = new DownloadTask
        {
            Loader = loader,
            FileName = fileName,
            Folder = folder,
            Callback = callback,
            LocalFolder = localFolder,
            IsGameBg = isGameBg
        };

        if (priority)
        {
            EnqueuePriorityTask(task); // 高优先级，立即下载
        }
        else
        {
            EnqueueNormalTask(loader, fileName, callback, folder, localFolder); // 普通队列
        }
    }

    // 新增：批量添加高优先级任务
    public static void SetImgLoaders(
        List<(GLoader, string, Action<NTexture>, string, string)> tasks)
    {
        Debug.Log($"[BatchSetImgLoader] 收到 {tasks.Count} 个任务");

        // **停止旧线程**，保证优先级
        if (priorityCoroutine != null)
        {
            CrazyAsyKit.StopCoroutine(priorityCoroutine);
            priorityCoroutine = null;
        }

        // 清空旧队列
        priorityQueue.Clear();

        // 添加本次批量任务
        foreach (var t in tasks)
        {
            var downloadTask = new DownloadTask
            {
                Loader = t.Item1,
                FileName = t.Item2,
                Folder = t.Item4,
                Callback = t.Item3,
                LocalFolder = t.Item5,
                IsGameBg = false
            };
            EnqueuePriorityTask(downloadTask, true);
        }

        // 启动新队列
        if (priorityCoroutine == null)
        {
            priorityCoroutine = CrazyAsyKit.StartCoroutine(ProcessPriorityQueue());
        }
    }

    private static void EnqueuePriorityTask(DownloadTask task, bool isBatch = false)
    {
        // 去重：如果同一张图片已经在下载，就不重复添加
        foreach (var t in priorityQueue)
            if (t.FileName == task.FileName)
            {
                Debug.Log($"[PriorityQueue] 跳过重复任务 {task.FileName}");
                return;
            }

        if (isBatch)
        {
            Debug.Log($"[PriorityQueue] 批量添加任务 {task.FileName}");
        }
        else
        {
            Debug.Log($"[PriorityQueue] 单任务添加 {task.FileName}");
        }

        priorityQueue.Enqueue(task);
        if (task.Loader != null)
        {
            loaderTasks[task.Loader] = task;
        }

        // 如果批量线程没有在跑，就启动线程
        if (priorityCoroutine == null)
        {
            priorityCoroutine = CrazyAsyKit.StartCoroutine(ProcessPriorityQueue());
        }
    }

    private static void EnqueueNormalTask(GLoader loader, string fileName, Action<NTexture> callback, string folder,
        string localFolder)
    {
        normalQueue.Enqueue(new DownloadTask
        {
            Loader = loader,
            FileName = fileName,
            Folder = folder,
            Callback = callback,
            LocalFolder = localFolder
        });
        if (normalCoroutine == null)
        {
            normalCoroutine = CrazyAsyKit.StartCoroutine(ProcessNormalQueue());
        }
    }

    private static IEnumerator ProcessNormalQueue()
    {
        while (normalQueue.Count > 0)
        {
            var task = normalQueue.Dequeue();

            yield return DownloadCoroutine(task);
        }

        normalCoroutine = null;
    }

    private static Dictionary<GLoader, UnityWebRequest> loaderRequests = new Dictionary<GLoader, UnityWebRequest>();
    // The download that each loader waits for, until it ends or the loader goes back to its pool.
    private static Dictionary<GLoader, DownloadTask> loaderTasks = new Dictionary<GLoader, DownloadTask>();

    /// <summary>
    /// Drops the load and the download still on their way to a loader, so that a loader handed on
    /// by a pool never gets its earlier holder's picture.
    /// </summary>
    public static void CancelLoad(GLoader loader)
    {
        loaderRequests.Remove(loader);
        if (loaderTasks.Remove(loader, out var task))
        {
            task.Loader = null;
        }
    }

    static IEnumerator ProcessPriorityQueue()
    {
        // **关键点**：只要队列里有任务，就不停处理
        while (priorityQueue.Count > 0 || priorityRunning > 0)
        {
            // 启动新任务，但不阻塞队列追加
            while (priorityRunning < maxPriorityConcurrent && priorityQueue.Count > 0)
            {
                var task = priorityQueue.Dequeue();
                priorityRunning++;

                Debug.Log("[PriorityQueue] 开始下载 " + task.FileName);
                CrazyAsyKit.StartCoroutine(RunPriorityTask(task));
            }

            // 等一帧，防止卡死
            yield return null;
        }

        priorityCoroutine = null;
        Debug.Log("[PriorityQueue] 批量任务完成");
    }

    static IEnumerator RunPriorityTask(DownloadTask task)
    {
        yield return DownloadCoroutine(task);
        if (task.Loader != null && loaderTasks.TryGetValue(task.Loader, out var waiting) && waiting == task)
        {
            loaderTasks.Remove(task.Loader);
        }

        priorityRunning--;
        Debug.Log("[PriorityQueue] 完成 " + task.FileName);
    }


    // 带重试的下载协程
    private static IEnumerator DownloadCoroutine(DownloadTask task)
    {
        string localFolderPath = Path.Combine(getResPath(), task.LocalFolder);
        // 加密文件保存路径
        string localPath = Path.Combine(localFolderPath, task.FileName + ".jpg");

        string tempPath = localPath + ".tmp";
        string url = imgUrl + task.Folder + task.FileName + ".jpg";

        Debug.Log($"[Download] 下载 tempPath=0== {tempPath}  \n url==={url}");
        if (File.Exists(localPath))
        {
            Debug.Log($"[SetImgLoader] 本地存在，直接加载 {task.FileName}");
            yield return LoadTexture(task.FileName, task.Loader, task.Callback, task.LocalFolder,
                task.IsGameBg);
            yield break;
        }

        Debug.Log($"[Download] tempPath=1== {tempPath}");
        if (File.Exists(tempPath))
        {
            Debug.Log("[Download] 删除遗留临时文件 " + tempPath);
            File.Delete(tempPath);
        }

        string dir = Path.GetDirectoryName(tempPath);
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        int maxRetry = 3;
        int attempt = 0;

        while (attempt < maxRetry)
        {
            Debug.Log($"[Download] 正在下载 {task.FileName}  次数：{attempt}");
            attempt++;
            using (UnityWebRequest www = UnityWebRequest.Get(url))
            {
                yield return www.SendWebRequest();

                if (www.result == UnityWebRequest.Result.Success)
                {
                    try
                    {
                        Debug.Log("[Download] 下载成功，保存临时文件 " + tempPath);
                        File.WriteAllBytes(tempPath, www.downloadHandler.data);

                        if (File.Exists(localPath))
                        {
                            File.Delete(localPath);
                        }

                        File.Move(tempPath, localPath);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError($"[Download] 解密或保存失败：{e}");
                        yield break;
                    }

                    if (task.Loader != null || task.IsGameBg)
                    {
                        yield return LoadTexture(task.FileName, task.Loader, task.Callback, task.LocalFolder,
                            task.IsGameBg);
                        yield break;
                    }

                    yield break;
                }
                else
                {
                    yield return new WaitForSeconds(1);
                }
            }
        }

        task.Callback?.Invoke(null);
    }


    public static IEnumerator LoadTexture(string fileName, GLoader loader, Action<NTexture> callback = null,
        string folder = "",
        bool isGameBg = false)
    {
        string localPath = Path.Combine(getResPath(), folder, fileName + ".jpg");

        if (!File.Exists(localPath))
        {
            Debug.LogWarning("[LoadEncryptedTexture] 加密文件不存在: " + localPath);
            callback?.Invoke(null);
            yield break;
        }

        Debug.Log($"[LoadTexture] 开始加载本地图片 {fileName}");
        
             // **先取消旧请求**，避免异步回调覆盖新图片
       if (loader != null && loaderRequests.TryGetValue(loader, out var oldReq))
        {
            if (!oldReq.isDone)
            {
                Debug.Log($"[LoadTexture] 取消上一次未完成的加载 {fileName}");
                oldReq.Abort();
            }

            loaderRequests.Remove(loader);
        }
        using (UnityWebRequest www = UnityWebRequestTexture.GetTexture("file://" + GetDecryptedImagePath(fileName, folder)))
        {
            // **记录当前请求**
            if (loader != null)
                loaderRequests[loader] = www;

            yield return www.SendWebRequest();

            // **回调时检查是否是最新请求**
            if (loader != null)
            {
                // 如果当前请求已被替换，丢弃
                if (!loaderRequests.ContainsKey(loader) || loaderRequests[loader] != www)
                {
                    Debug.Log($"[LoadTexture] 请求已被新任务替换，丢弃结果 {fileName}");
                    yield break;
                }
            }

            // **请求完成后从字典移除**
            if (loader != null)
                loaderRequests.Remove(loader);


            Debug.Log($"[LoadTexture  www] www.result {www.result}");
            if (www.result == UnityWebRequest.Result.Success)
            {
                Texture2D tex = DownloadHandlerTexture.GetContent(www);
                NTexture nTex = new NTexture(tex)
                {
                    destroyMethod = DestroyMethod.Destroy,
                };
                tex.name = fileName;
                // 1. 清理旧纹理
                if (loader != null && loader.texture != null)
                {
                    // ① 先释放 FairyGUI 自己的
                    loader.texture.Dispose();

                    // ② 再销毁 Unity 的原生纹理
                    if (loader.texture.nativeTexture != null)
                    {
                        GameObject.Destroy(loader.texture.nativeTexture);
                    }

                    // ③ 最后置空
                    loader.texture = null;
                }

                // 2. 设置新纹理
                if (loader != null && !loader.isDisposed)
                {
                    loader.texture = nTex;
                    Debug.Log($"[LoadTexture] 图片已设置到 Loader {fileName}");
                    callback?.Invoke(nTex);
                }
                else
                {
                    Debug.Log($"[LoadTexture] Loader 不存在或已销毁 {fileName}");
                }

                // 3.  如果结算页传了callback，就走callback
                if (isGameBg)
                {
                    callback?.Invoke(nTex);
                }
            }
            else
            {
                Debug.LogError($"[LoadTexture] 加载失败 " + www.error);
                callback?.Invoke(null);
            }
        }

        if (loader != null && !loader.isDisposed)
        {
            loader.visible = true;
        }
    }

    /// <summary>
    /// 获取解密后的图片路径
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="localFolder"></param>
    /// <returns></returns>
    public static string GetDecryptedImagePath(string fileName, string localFolder)
    {
        //服务器加密资源放到持久路径 读取时如果本地没有则去那里拿到内存解密后放到统一的加密文件路径
        string decryptedPath = Path.Combine(Application.temporaryCachePath, "GameCache", localFolder, fileName + "_temp.jpg");
        Debug.Log($"获取解密路径: {decryptedPath}");
            if (!File.Exists(decryptedPath))
        {
            Debug.Log($"！！！！！！！！！！！！临时文件不存在: {fileName}");
        
            Directory.CreateDirectory(Path.GetDirectoryName(decryptedPath));
            string localPath = Path.Combine(getResPath(), localFolder, fileName + ".jpg");
            Debug.Log($"{localPath}");
            if (!File.Exists(localPath))
                return null;
            
            Debug.Log($"！！！！！！！！！！！！写入一张: {fileName}");
            byte[] data = Rescrypt.DecryptFileToBytes(localPath);
            File.WriteAllBytes(decryptedPath, data);
        }

        return decryptedPath;
    }
    
    public static IEnumerator WriteTempBeforeOpenCoroutine_()
    {
        Stopwatch stopwatch = Stopwatch.StartNew(); // 开始计时
        List<LevelUnlock> levelUnlocks = ConfigSystem.GetLevelUnlockConfig();
        List<FreeImageLibrary> FreeImageLibrary_ = ConfigSystem.GetFreeImageConfig();
        List<ADImageLibrary> ADImageLibrary_ = ConfigSystem.GetADImageConfig();
        List<SpecialImageLibrary> SpecialImageLibrary_ = ConfigSystem.GetSpecialImageConfig();
        List<VIPImageLibrary> VIPImageLibrary_ = ConfigSystem.GetVIPImageConfig();

        for (int i = 0; i < GameHelper.GetCommonModel().MultiModal - 1; i++)
        {
            GetDecryptedImagePath(levelUnlocks[i].Name, "LevelAlbums");
            yield return null;
        }

        List<Levelunlock> LevelUnlockListNew = DataMgr.LevelUnlockListNew.Value;
        for (int i = 0; i < LevelUnlockListNew.Count; i++)
        {
            switch (LevelUnlockListNew[i].type)
            {
                case 0:
                    GetDecryptedImagePath(FreeImageLibrary_[LevelUnlockListNew[i].config_index].Name, "LevelAlbums");
                    break;
                case 1:
                    GetDecryptedImagePath(ADImageLibrary_[LevelUnlockListNew[i].config_index].Name, "LevelAlbums");
                    break;
                case 2:
                    GetDecryptedImagePath(SpecialImageLibrary_[LevelUnlockListNew[i].config_index].Name, "LevelAlbums");
                    break;
                case 3:
                    GetDecryptedImagePath(VIPImageLibrary_[LevelUnlockListNew[i].config_index].Name, "LevelAlbums");
                    break;
                default:
                    break;
            }

            yield return null;
        }

        stopwatch.Stop();
        UnityEngine.Debug.Log($"WriteTempBeforeOpen 协程执行耗时: {stopwatch.ElapsedMilliseconds} 毫秒");
    }

    // ======= 等待播放器准备完成 =======
    static IEnumerator WaitForReady(VideoPlayer player, System.Action onReady)
    {
        while (!player.isPrepared)
            yield return null;
        onReady?.Invoke();
    }

    public static void SaveImageToAlbum(string fileName, string encryptedFolder, System.Action onSuccess = null)
    {
#if UNITY_EDITOR
        Debug.LogWarning("保存图片到系统相册需要在真机上运行");
        return;
#else
        try
        {
            string encryptedPath =
                System.IO.Path.Combine(getResPath(), encryptedFolder, fileName + ".jpg");

            if (!System.IO.File.Exists(encryptedPath))
            {
                Debug.LogWarning("加密图片不存在: " + encryptedPath);
                return;
            }
            
            byte[] data = Rescrypt.DecryptFileToBytes(encryptedPath);
            string path = Path.Combine(Application.temporaryCachePath, fileName + "_temp.jpg");
            File.WriteAllBytes(path, data);
            BrigdeIOS.SaveImageWithCustomDate(path);
        }
        catch (System.Exception e)
        {
            Debug.LogError("保存加密图片到相册失败: " + e.Message);
        }
#endif
    }

    public static void SaveVideoToAlbum(string fileName, System.Action onSuccess = null)
    {
#if UNITY_EDITOR
        Debug.LogWarning("保存视频到系统相册需要在真机上运行");
        return;
#else
        try
        {
            BrigdeIOS.SaveVideoWithCustomDate(Path.Combine(getResPath(), "LiveVideos", fileName + ".mp4"));
        }
        catch (System.Exception e)
        {
            Debug.LogError("保存加密视频到相册失败: " + e.Message);
        }
#endif
    }

    public static void SetVideoLoader(VideoPlayer player, GLoader loader, string fileName, System.Action<VideoPlayer> action = null, bool play = true)
    {
        VideoLoadScheduler.EnqueueLoad(player, fileName, loader, (videoPlayer) =>
        {
            Debug.Log("RendererList------视频加载成功！-" + fileName);
            Debug.Log($"[绑定播放器 EnqueueLoad]=========1=== ");
            if (videoPlayer != null)
            {
                Debug.Log("视频加载成功！");
                action?.Invoke(videoPlayer);
            }
            else
            {
                Debug.Log("视频加载失败！");
                VideoPlayerPool.Instance.ReturnPlayer(player);
                action?.Invoke(null);
            }
        }, play);
    }

    public static void SetImageMosaic(GLoader loader, int num = 80)
    {
        // 1. 动态加载Shader（不用AssetBundle，兼容FairyGUI）
        Shader shader = Resources.Load<Shader>($"GartaZaAssets/Shader/Mosaic");
        if (shader == null)
        {
            Debug.LogError($"找不到 Shader：Custom/Mosaic。请确保 shader 名称正确并已包含到构建中。");
            return;
        }

        // 2. 创建材质实例
        Material mosaicMat = new Material(shader);
        // 3. 设置 BlockSize（马赛克块大小）
        mosaicMat.SetFloat("_BlockSize", num);
        // 4. 赋值给 FairyGUI GLoader
        loader.material = mosaicMat;
    }

    public static void SetImageBlur(GLoader loader)
    {
        if (loader == null || loader.isDisposed || loader.texture == null
            || (loader.material != null && loader.material.name == "Custom/Blur"))
            return;
        if (loader.material != null)
        {
            MaterialPool.Return(loader.material);
        }
        loader.material = MaterialPool.GetBlur();
    }

    public static void CancelImageBlur(GLoader loader)
    {
        if (loader == null || loader.isDisposed || loader.texture == null || loader.material == null
            || loader.material.name != "Custom/Blur")
            return;
        
        if (loader.material != null)
        {
            MaterialPool.Return(loader.material);
        }
        
        loader.material = MaterialPool.GetNormal();
    }

    // 静态材质池
    static class MaterialPool
    {
        private static readonly Stack<Material> blurMats = new Stack<Material>();
        private static readonly Stack<Material> normalMats = new Stack<Material>();

        public static Material GetBlur()
        {
            if (blurMats.Count > 0) return blurMats.Pop();
            var shader = Resources.Load<Shader>($"GartaZaAssets/Shader/Blur");
            if (!shader) return null;
            return new Material(shader);
        }

        public static Material GetNormal()
        {
            if (normalMats.Count > 0) return normalMats.Pop();
            var shader = Resources.Load<Shader>($"GartaZaAssets/Shader/FairyGUI/FairyGUI-Image");
            if (!shader)
                return null;
            return new Material(shader);
        }

        public static void Return(Material mat)
        {
            if (!mat) return;
            if (mat.shader.name.Contains("Blur"))
                blurMats.Push(mat);
            else
                normalMats.Push(mat);
        }

        public static void Clear()
        {
            foreach (var mat in blurMats) GameObject.Destroy(mat);
            foreach (var mat in normalMats) GameObject.Destroy(mat);
            blurMats.Clear();
            normalMats.Clear();
        }
    }

    public static void ClearMaterialPool()
    {
        MaterialPool.Clear();
    }

    private static Sprite _currentBackgroundSprite;
    private static SpriteRenderer _spriteRenderer;
    private static NTexture _currentNTexture;

    public static void setGamebg(string fileName)
    {
        // 查找场景中的 GameObject
        if (_spriteRenderer == null)
        {
            GameObject gameObject = GameObject.Find("game_bg");
            if (gameObject == null)
            {
                UnityEngine.Debug.LogError("找不到名为 'game_bg' 的 GameObject！");
                return;
            }

            _spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            if (_spriteRenderer == null)
            {
                UnityEngine.Debug.LogError("'game_bg' 上没有找到 SpriteRenderer 组件！");
                return;
            }
        }

        if (_spriteRenderer && _spriteRenderer.sprite && _spriteRenderer.sprite.texture.name == fileName)
            return;

        SetImgLoader(null, fileName, nTex =>
        {
            // 加载背景图片
            if (nTex != null && nTex.nativeTexture != null)
            {
                Debug.Log("背景图片加载成功！");
                // 获取图片的宽度和高度
                Texture2D texture = nTex.nativeTexture as Texture2D;
                if (texture == null)
                {
                    Debug.LogError("NTexture 转换失败！");
                    return;
                }

                texture.name = fileName;
                // 将加载的图片设置为 SpriteRenderer 的 Sprite
                Sprite sprite = Sprite.Create(
                    texture, // 图片纹理
                    new Rect(0, 0, texture.width, texture.height), // 纹理的矩形区域，通常是全纹理
                    new Vector2(0.5f, 0.5f) // 这里的 pivot 点是图片的中心
                );

                // 设置 sprite
                _spriteRenderer.sprite = sprite;
                if (_currentNTexture != null)
                {
                    _currentNTexture.Dispose();
                    _currentNTexture = null;
                }

                if (_currentBackgroundSprite != null)
                {
                    GameObject.Destroy(_currentBackgroundSprite);
                    _currentBackgroundSprite = null;
                }

                _currentNTexture = nTex;
                _currentBackgroundSprite = sprite;

                // 计算图片的宽度
                float imageWidth = _spriteRenderer.sprite.bounds.size.x;

                // 计算缩放比例，使宽度为64
                float scaleFactor = 64f / imageWidth;

                // 应用缩放比例
                _spriteRenderer.transform.localScale = new Vector3(scaleFactor, scaleFactor, 1f);
            }
            else
            {
                Debug.LogError("背景图片加载失败！");
            }
        }, "LevelAlbums/", "LevelAlbums", true, false, true);
    }

    /// <summary>
    /// 获取支付图标
    /// </summary>
    /// <param name="action"></param>
    public static void GetCardIcon(bool isLogo = false, UnityEngine.Events.UnityAction<NTexture> action = null)
    {
        string logo = "logo_default";

        GetNTexture("Atlas.Pay", logo, action);
    }

    private static IEnumerator GetTextureFromNet(string type, int imgId, string imgUrl, Action<bool> action = null)
    {
        string rootPath = CommonHelper.GetAppSavePath();
        string imagePath = $"{rootPath}/{type}/{imgId}.jpg";
        FileInfo fileInfo = new FileInfo(imagePath);
        if (fileInfo.Exists)
        {
            action?.Invoke(true);
            yield break;
        }
        else
        {
            UnityWebRequest avatarRequest = UnityWebRequest.Get(imgUrl);
            yield return avatarRequest.SendWebRequest();

            switch (avatarRequest.result)
            {
                case UnityWebRequest.Result.ConnectionError:
                case UnityWebRequest.Result.ProtocolError:
                    action?.Invoke(false);
                    yield break;
                default:
                    var data = avatarRequest.downloadHandler.data;
                    string dirPath = Path.GetDirectoryName(imagePath);
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }

                    if (fileInfo.Exists)
                    {
                        yield break;
                    }
                    else
                    {
                        var myFile = fileInfo.Create();
                        myFile.Write(data, 0, data.Length);
                        myFile.Close();
                        myFile.Dispose();
                        action?.Invoke(true);
                    }

                    break;
            }
        }
    }

    public static void SetAvatarToLoader(int avatarId, GLoader _GLoader, bool IsNeedDefAvatar = true)
    {
        if (!avatarNTexturesDic.TryGetValue(avatarId, out var spr))
        {
            try
            {
                Sprite sprite = null;
                if (avatarId == 0)
                {
                    if (!PlayerPrefsKit.ReadBool("IsLogin", false))
                    {
                        avatarId = 1;
                        SetAvatarToLoader(avatarId, _GLoader);
                    }
                    else
                    {
                        if (StringExtend.IsNullOrWhiteSpace(
                                PlayerPrefsKit.ReadString("AvatarUrl")))
                        {
                            _GLoader.url = "ui://pmf3wbjicxrg4";
                        }
                        else
                        {
                            GetSelfFaceBookAvatar(texture =>
                            {
                                if (_GLoader != null)
                                {
                                    if (texture != null)
                                    {
                                        _GLoader.texture = texture;
                                    }
                                    else
                                    {
                                        _GLoader.url = "ui://pmf3wbjicxrg4";
                                    }
                                }
                            });
                        }
                    }
                }
                else if (avatarId > 100)
                {
                    if (IsNeedDefAvatar)
                    {
                        _GLoader.url = "ui://pmf3wbjicxrg4";
                    }

                    GetFaceBookAvatar(avatarId, e =>
                    {
                        if (_GLoader != null)
                        {
                            if (e != null)
                            {
                                _GLoader.texture = e;
                            }
                            else
                            {
                                _GLoader.url = "ui://pmf3wbjicxrg4";
                            }
                        }
                    });
                }
                else
                {
                    LoadKit.Instance.LoadSprite("Atlas.Avatar", avatarId.ToString(), (spr) =>
                    {
                        sprite = spr;
                        NTexture nTex = new NTexture(sprite);
                        _GLoader.texture = nTex;
                        avatarNTexturesDic.Add(avatarId, nTex);
                    }, true);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
        else
        {
            _GLoader.texture = spr;
        }
    }

    private static IEnumerator GetAvatarLocal(int avatarId, Action<Texture> action)
    {
        yield return GetLocalTexture(String.Format("Avatar/{0}.jpg", avatarId), (texture) => { action?.Invoke(texture); });
    }

    /// <summary>
    /// 获取脸谱图片 无缓存即下载
    /// </summary>
    /// <param name="avatarId"></param>
    /// <param name="action"></param>
    public static void GetFaceBookAvatar(int avatarId, Action<NTexture> action)
    {
        NTexture spr;
        if (!avatarNTexturesDic.TryGetValue(avatarId, out spr))
        {
            SingletonUnity<HallManager>.Instance.StartCoroutine(GetAvatarLocal(avatarId, (texture) =>
            {
                if (texture == null)
                {
                    action?.Invoke(null);
                    return;
                }

                spr = new NTexture(texture);
                if (!avatarNTexturesDic.ContainsKey(avatarId))
                {
                    avatarNTexturesDic.Add(avatarId, spr);
                }

                action?.Invoke(spr);
            }));
        }
        else
        {
            action?.Invoke(spr);
        }
    }

    public static void GetSelfFaceBookAvatar(Action<NTexture> action)
    {
        NTexture spr;
        if (avatarNTexturesDic.TryGetValue(0, out spr))
        {
            action?.Invoke(spr);
        }
    }
}

/*
 * Caches live-album videos and their cover images on local storage and feeds videos into Unity
 * VideoPlayers shown through FairyGUI loaders. A video request is answered from the cache when the
 * file is present. Otherwise it joins a priority or a normal queue, and each queue is drained one
 * task at a time by its own coroutine. That coroutine downloads to a temporary file, decrypts it
 * into the cache and reports the path or null. Both queues share one in-progress set, so a file
 * being fetched makes other callers wait. Covers come from the cache, from StreamingAssets, or
 * from the texture loader helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IOFile = System.IO.File;
using IODirectory = System.IO.Directory;
using System.IO;
using FairyGUI;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Video;
using GartaZa;
using Unity.VisualScripting;
using Object = UnityEngine.Object;

namespace GartaZa
{
    public class LiveVideoManager : PrivoVel.Common.Base.SingletonMonoBehaviour<LiveVideoManager>
    {
        /// <summary>
        /// "LiveAlbums/&lt;name&gt;.mp4" is appended to this prefix with no separator added, so the
        /// prefix must end with one.
        /// </summary>
        public static string videoBaseUrl = "";

        string videoLocalDir => Path.Combine(TextureHelper.getResPath(), "LiveVideos");
        string coverLocalDir => Path.Combine(TextureHelper.getResPath(), "LiveVideoCovers");

        readonly Queue<CoverTask> coverQueue = new();
        /// <summary>
        /// Names, without extension, of videos taken as complete in the cache. It is filled from
        /// disk in Awake and after each successful decrypt, and it is always checked together with
        /// File.Exists.
        /// </summary>
        readonly HashSet<string> downloadedVideos = new();
        /// <summary>
        /// Names with a download in progress. A name is added before the first attempt and removed
        /// after the last one; WaitForDownload polls this set.
        /// </summary>
        readonly HashSet<string> downloadingSet = new();
        /// <summary>
        /// The two queues are drained side by side by separate coroutines. Priority means only a
        /// separate lane, which hardCancel can clear; normal downloads are not held back.
        /// </summary>
        readonly Queue<VideoTask> normalQueue = new();
        readonly Queue<VideoTask> priorityQueue = new();

        bool isExtracting;
        /// <summary>
        /// Non-null while that queue has a running drain loop. Each loop sets its field back to
        /// null when its queue empties, so the next enqueue starts a new loop.
        /// </summary>
        Coroutine normalCoroutine;
        Coroutine priorityCoroutine;

        protected override void Awake()
        {
            base.Awake();
            // The directories must exist before InitCache lists files in them.
            InitDirs();
            InitCache();
        }

        void InitDirs()
        {
            if (!IODirectory.Exists(videoLocalDir))
                IODirectory.CreateDirectory(videoLocalDir);

            if (!IODirectory.Exists(coverLocalDir))
                IODirectory.CreateDirectory(coverLocalDir);
        }

        private void InitCache()
        {
            // Any .mp4 in the folder counts as downloaded, going only by its file name.
            var files = IODirectory.GetFiles(videoLocalDir, "*.mp4");
            foreach (var file in files)
            {
                string fileName = Path.GetFileNameWithoutExtension(file);
                downloadedVideos.Add(fileName);
            }
        }

        public void ClearAllCache()
        {
            // 清除本地封面缓存
            if (IODirectory.Exists(coverLocalDir))
            {
                IODirectory.Delete(coverLocalDir, true);
                IODirectory.CreateDirectory(coverLocalDir);
            }

            // 清除本地视频缓存
            if (IODirectory.Exists(videoLocalDir))
            {
                IODirectory.Delete(videoLocalDir, true);
                IODirectory.CreateDirectory(videoLocalDir);
                // Only the video branch clears an index; covers have no in-memory record.
                downloadedVideos.Clear();
            }
        }
        
        /// <summary>
        /// Tries the cached PNG first, then a JPG in StreamingAssets, and passes null if neither
        /// loads. It never yields before the callback, so the callback runs within the first step
        /// of the coroutine.
        /// </summary>
        public IEnumerator LoadCover(string fileName, Action<Texture2D> callback)
        {
            Texture2D tex = null;

            // 1. 本地缓存
            string cachePath = Path.Combine(TextureHelper.getResPath(), "LiveVideoCovers", fileName + ".png");
            if (IOFile.Exists(cachePath))
            {
                tex = LoadTextureFromFile(cachePath);
                if (tex != null)
                {
                    callback?.Invoke(tex);
                    yield break;
                }
            }

            // 2. StreamingAssets
            string assetPath = Path.Combine(
                Application.streamingAssetsPath,
                "LiveVideoCovers",
                fileName + ".jpg"
            );

            if (IOFile.Exists(assetPath))
            {
                try
                {
                    byte[] bytes = IOFile.ReadAllBytes(assetPath);
                    // The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded
                    // image.
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(bytes);
                }
                catch (Exception e)
                {
                    Debug.LogWarning($"LoadCover StreamingAssets读取失败: {fileName}, error: {e}");
                }
            }

            callback?.Invoke(tex);
            yield break;
 
        }
        
        public static IEnumerator LoadVideoToPlayer(
            VideoPlayer player,
            string fileName,
            GLoader loader,
            Action<VideoPlayer> onComplete,
            bool play = true
        )
        {
            string localPath = null;
            bool isDone = false;
            // For a cached video the callback runs synchronously, so isDone is already true and
            // the wait loop below is skipped.
            Instance.GetVideoLocalPath(fileName, (path) =>
            {
                localPath = path;
                isDone = true;
            }, priority: true);
            Debug.Log($"LoadVideoToPlayer ------1------"+isDone.ToString());
            while (!isDone)
            {
                yield return null;
            }

            if (string.IsNullOrEmpty(localPath))
            {
                onComplete?.Invoke(null);
                yield break;
            }

            if (player.IsDestroyed())
            {
                onComplete?.Invoke(null);
                yield break;
            }
            player.source = VideoSource.Url;
            Debug.Log($"LoadVideoToPlayer diaoyongyici: {fileName}");
            player.url = Application.platform == RuntimePlatform.Android && !Application.isEditor
                ? localPath
                : "file://" + localPath;
            player.isLooping = true;
            player.playOnAwake = false;

            // RenderTexture
            int width = (int)loader.width;
            int height = (int)loader.height;
            // The previous target is released and destroyed, so repeated loads into the same
            // player do not pile up render textures.
            var oldRt = player.targetTexture;
            if (oldRt != null)
            {
                oldRt.Release();
                Object.Destroy(oldRt);
            }
            // The loader size is truncated to whole pixels, for example 389.6 x 583.2 becomes 389
            // x 583.
            var rt = new RenderTexture(width, height, 0);
            rt.Create();
            player.targetTexture = rt;
            if (!loader.isDisposed) {
                Debug.Log($"LoadVideoToPlayer loader is isDisposed: ");
                loader.texture = new NTexture(rt);
                // The loader stays hidden until the player is prepared and is shown again only on
                // success.
                loader.visible = false;
            }

            player.Prepare();

            // The timeout adds up Time.deltaTime, so it follows the game's time scale.
            float timeout = 3f;
            float timer = 0f;
            while (!player.IsDestroyed() && !player.isPrepared && timer < timeout)
            {
                yield return null;
                timer += Time.deltaTime;
            }

            if (player.IsDestroyed())
            {
                onComplete?.Invoke(null);
                yield break;
            }

            if (!player.isPrepared)
            {
                // On timeout the render texture is released but stays assigned to the player, and
                // the loader stays hidden.
                if (rt != null && !rt.Equals(null))
                    rt.Release();

                onComplete?.Invoke(null);
                yield break;
            }

            if (play)
                player.Play();
            else
                player.Pause();
            
            if (!loader.isDisposed) {
                loader.visible = true;
            }

            onComplete?.Invoke(player);
        }
        
        /// <summary>
        /// Calls back with a local path or null. A file that is already cached answers at once, a
        /// file being downloaded waits, and anything else is queued.
        /// </summary>
        public void GetVideoLocalPath(
            string fileName,
            Action<string> callback,
            bool priority = true,
            int maxRetry = 3,
            bool hardCancel = false
        )
        {
            string localPath = Path.Combine(videoLocalDir, fileName + ".mp4");
            // Both checks are needed, so a cached file deleted from disk is downloaded again.
            if (downloadedVideos.Contains(fileName) && IOFile.Exists(localPath))
            {
                callback?.Invoke(localPath);
                return;
            }

            if (downloadingSet.Contains(fileName))
            {
                StartCoroutine(WaitForDownload(fileName, callback));
                return;
            }

            var task = new VideoTask
            {
                FileName = fileName,
                LocalPath = localPath,
                Callback = callback,
                MaxRetry = maxRetry
            };

            if (priority)
            {
                // hardCancel stops the running priority loop and drops every queued priority task,
                // and the callbacks of those dropped tasks never run. The normal queue is not
                // touched.
                if (hardCancel)
                {
                    if (priorityCoroutine != null)
                    {
                        StopCoroutine(priorityCoroutine);
                        priorityCoroutine = null;
                    }

                    priorityQueue.Clear();
                }

                priorityQueue.Enqueue(task);

                if (priorityCoroutine == null)
                    priorityCoroutine = StartCoroutine(ProcessPriorityQueue());
            }
            else
            {
                normalQueue.Enqueue(task);

                if (normalCoroutine == null)
                    normalCoroutine = StartCoroutine(ProcessNormalQueue());
            }
        }

        /// <summary>
        /// Polls once per frame, then judges the result only by whether the final file exists.
        /// </summary>
        IEnumerator WaitForDownload(string fileName, Action<string> callback)
        {
            while (downloadingSet.Contains(fileName))
                yield return null;

            string localPath = Path.Combine(videoLocalDir, fileName + ".mp4");
            callback?.Invoke(IOFile.Exists(localPath) ? localPath : null);
        }

        IEnumerator ProcessPriorityQueue()
        {
            while (priorityQueue.Count > 0)
            {
                var task = priorityQueue.Dequeue();
                yield return DownloadVideoCoroutine(task);
            }

            priorityCoroutine = null;
        }
        IEnumerator ProcessNormalQueue()
        {
            while (normalQueue.Count > 0)
            {
                var task = normalQueue.Dequeue();
                yield return DownloadVideoCoroutine(task);
            }

            normalCoroutine = null;
        }

        IEnumerator DownloadVideoCoroutine(VideoTask task)
        {
            // Checked again because state can change between enqueue and dequeue, for example when
            // the same name is queued twice.
            if (downloadedVideos.Contains(task.FileName) && IOFile.Exists(task.LocalPath))
            {
                task.Callback?.Invoke(task.LocalPath);
                yield break;
            }

            if (downloadingSet.Contains(task.FileName))
            {
                yield return WaitForDownload(task.FileName, task.Callback);
                yield break;
            }

            downloadingSet.Add(task.FileName);

            // Downloading under a separate name means a partial file never appears under the
            // cached name. For example, name a1 gives URL <videoBaseUrl>LiveAlbums/a1.mp4 and
            // temporary file LiveVideos/a1.mp4.downloading.
            string tmpPath = task.LocalPath + ".downloading";
            string url = videoBaseUrl + "LiveAlbums/" + task.FileName + ".mp4";


            if (IOFile.Exists(tmpPath))
                IOFile.Delete(tmpPath);

            int attempt = 0;
            bool success = false;

            // With MaxRetry 3 there are up to three attempts and a 1-second wait after each of the
            // first two failures. With MaxRetry 0 no attempt runs and the callback gets null.
            while (attempt < task.MaxRetry)
            {
                attempt++;

                if (IOFile.Exists(tmpPath))
                    IOFile.Delete(tmpPath);

                // The using declaration disposes the request at the end of each loop pass.
                using var www = UnityWebRequest.Get(url);
                // The handler appends to the file, which is why the temporary file is deleted
                // before every attempt.
                www.downloadHandler = new DownloadHandlerFile(tmpPath, true);
        
                yield return www.SendWebRequest();

                if (www.result == UnityWebRequest.Result.Success)
                {
                    if (IOFile.Exists(task.LocalPath))
                        IOFile.Delete(task.LocalPath);

                    Debug.Log($"[DownloadVideo] 下载成功，开始解密视频 {task.FileName}");
                    // The decrypted output becomes the cached file, and only after that is the
                    // name recorded as downloaded.
                    GartaZa.Rescrypt.DecryptFile(tmpPath, task.LocalPath);
                    Debug.Log($"[DownloadVideo] 解密完成，保存路径：{task.LocalPath}");

                    downloadedVideos.Add(task.FileName);
                    success = true;
                    break;
                }

                Debug.LogWarning($"视频下载失败（第 {attempt} 次）: {task.FileName}, {www.error}");

                if (attempt < task.MaxRetry)
                    yield return new WaitForSeconds(1);
            }

            if (!success)
            {
                Debug.LogError($"视频下载失败，超过最大重试次数：{task.FileName}");
                if (IOFile.Exists(tmpPath))
                    IOFile.Delete(tmpPath);
            }

            downloadingSet.Remove(task.FileName);
            // The name leaves the in-progress set before the callback, so waiters see the final
            // state.
            task.Callback?.Invoke(success ? task.LocalPath : null);
            // Every finished download, whether it succeeded or failed, counts toward a cleanup
            // request.
            LiveVideoMemoryManager.RequestCleanup();
        }

        public void GetVideoCover(
            GLoader loader,
            string fileName,
            Action<Texture2D> onComplete
        )
        {
            // onComplete goes both to LoadCover and to the queued loader task, so one request can
            // invoke it more than once.
            StartCoroutine(LoadCover(fileName, onComplete));
            coverQueue.Enqueue(new CoverTask
            {
                FileName = fileName,
                Callback = onComplete
            });

            if (!isExtracting)
                ProcessCoverQueue(loader);
        }

        /// <summary>
        /// The queue is drained synchronously within this call, so isExtracting is true only during
        /// it. Every drained task uses the loader passed here.
        /// </summary>
        void ProcessCoverQueue(GLoader loader)
        {
            isExtracting = true;

            while (coverQueue.Count > 0)
            {
                var task = coverQueue.Dequeue();
                ProcessGetCoverCoroutine(loader, task.FileName, task.Callback);
            }

            isExtracting = false;
        }

        void ProcessGetCoverCoroutine(
            GLoader loader,
            string fileName,
            Action<Texture2D> callback
        )
        {
            TextureHelper.SetImgLoader(loader, fileName,
                (fairyGuiTexture) =>
                {
                    // The as cast gives null when the native texture is not a Texture2D.
                    callback?.Invoke(fairyGuiTexture.nativeTexture as Texture2D);
                }, "LiveAlbums/", "LiveVideoCovers", true, false, false);
        }

        IEnumerator ExtractCoverFromVideo(
            string fileName, 
            string videoPath, 
            Action<Texture2D> callback
        )
        {
            // Builds a throwaway GameObject with a silent VideoPlayer rendering into a fixed
            // 389x583 texture. It waits up to 5 seconds for preparation, pauses, captures one
            // frame, saves it as the cached PNG, calls back, and destroys the object. On timeout
            // the callback gets null.
            var go = new GameObject("LiveVideoCoverExtractor_" + fileName);
            var vp = go.AddComponent<VideoPlayer>();

            vp.audioOutputMode = VideoAudioOutputMode.None;
            vp.source = VideoSource.Url;
            vp.url = Application.platform == RuntimePlatform.Android && !Application.isEditor
                ? videoPath
                : "file://" + videoPath;
            vp.isLooping = false;
            vp.playOnAwake = false;

            var rt = new RenderTexture(389, 583, 0);
            vp.targetTexture = rt;

            vp.Prepare();

            float timeout = 5f;
            float timer = 0f;

            while (!vp.isPrepared && timer < timeout)
            {
                timer += Time.deltaTime;
                yield return null;
            }

            if (!vp.isPrepared)
            {
                Debug.LogWarning($"LiveVideoManager: Video '{fileName}' prepare timeout.");
                Object.Destroy(go);
                callback?.Invoke(null);
                yield break;
            }

            vp.Pause();

            // Waiting for end of frame lets the paused frame render into the texture before it is
            // read.
            yield return new WaitForEndOfFrame();

            var tex = CaptureFrame(vp);
            SaveCover(fileName, tex);
            callback?.Invoke(tex);
            Object.Destroy(go);
        }

        Texture2D CaptureFrame(VideoPlayer vp)
        {
            var rt = vp.targetTexture;
            // ReadPixels reads from the active render texture, so the target is made active for
            // the copy and cleared afterwards.
            RenderTexture.active = rt;
            var tex = new Texture2D(rt.width, rt.height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
            tex.Apply();
            RenderTexture.active = null;
            vp.Stop();
            vp.targetTexture = null;
            return tex;
        }

        void SaveCover(string fileName, Texture2D tex)
        {
            try
            {
                // Failures are logged rather than thrown, so the caller still receives the
                // texture.
                byte[] png = tex.EncodeToPNG();
                IOFile.WriteAllBytes(Path.Combine(coverLocalDir, fileName + ".png"), png);
            }
            catch (Exception e)
            {
                Debug.LogWarning($"Save cover PNG failed for '{fileName}': {e}");
            }
        }

        Texture2D LoadTextureFromFile(string filePath)
        {
            try
            {
                byte[] bytes = IOFile.ReadAllBytes(filePath);
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                return tex;
            }
            catch
            {
                // Returns null when the file cannot be read or an exception is thrown while
                // loading.
                return null;
            }
        }

        public bool ExistVideo(string fileName)
        {
            // Checks only the file, not the downloadedVideos index.
            string localPath = Path.Combine(videoLocalDir, fileName + ".mp4");
            return IOFile.Exists(localPath);
        }
        
        
    }

    /// <summary>
    /// One queued download: cache name, final path, the callback that gets the path or null, and
    /// the attempt limit.
    /// </summary>
    class VideoTask
    {
        public string FileName;
        public string LocalPath;
        public Action<string> Callback;
        public int MaxRetry;
    }

    class CoverTask
    {
        public string FileName;
        public Action<Texture2D> Callback;
    }

    internal static class LiveVideoMemoryManager
    {
        private const int CLEANUP_INTERVAL = 30;
        private const int CLEANUP_THRESHOLD = 10;
        private static readonly float lastCleanupTime = 0f;
        private static int downloadCount = 0;

        public static void RequestCleanup()
        {
            downloadCount++;
            
            // lastCleanupTime stays 0, so the time test reduces to more than 30 seconds since
            // startup. downloadCount is never reset here, so after ten requests every call starts
            // the coroutine.
            if (downloadCount >= CLEANUP_THRESHOLD || Time.realtimeSinceStartup - lastCleanupTime > CLEANUP_INTERVAL)
            {
                LiveVideoManager.Instance.StartCoroutine(CleanupCoroutine());
            }
        }

        private static IEnumerator CleanupCoroutine()
        {
            yield return null;
        }
    }
}

// Stand-in for Unity's AssetBundle family (AssetBundle, AssetBundleCreateRequest,
// AssetBundleRequest, AssetBundleManifest) and the legacy WWW download. A bundle file is opened
// when it exists, but its contents cannot be read here: asset lookups find nothing.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest();
            EngineHost.Post(() =>
            {
                request.assetBundle = LoadFromFile(path);
                request.Complete();
            });
            return request;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return null;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            var request = new AssetBundleRequest();
            EngineHost.Post(request.Complete);
            return request;
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return new T[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            EngineHost.DestroyNow(this);
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; }
    }

    public sealed class AssetBundleManifest : Object
    {
        public string[] GetDirectDependencies(string assetBundleName)
        {
            return new string[0];
        }
    }

    // Downloads in the background; isDone turns true as soon as the download ends (callers may
    // poll it without running frames).
    public class WWW : CustomYieldInstruction
    {
        private readonly Task<byte[]> m_Task;

        public WWW(string url)
        {
            m_Task = Task.Run(() => Download(url));
        }

        public bool isDone
        {
            get { return m_Task.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public byte[] bytes
        {
            get { return isDone && m_Task.Status == TaskStatus.RanToCompletion ? m_Task.Result : new byte[0]; }
        }

        // Null unless the download failed.
        public string error
        {
            get { return isDone && m_Task.IsFaulted ? m_Task.Exception.GetBaseException().Message : null; }
        }

        private static async Task<byte[]> Download(string url)
        {
            var uri = new Uri(url);
            if (uri.IsFile)
            {
                return File.ReadAllBytes(uri.LocalPath);
            }
            using (HttpResponseMessage response = await Networking.UnityWebRequest.SharedClient.GetAsync(uri).ConfigureAwait(false))
            {
                byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if ((int)response.StatusCode >= 400)
                {
                    throw new Exception((int)response.StatusCode + " " + response.ReasonPhrase);
                }
                return body;
            }
        }
    }
}

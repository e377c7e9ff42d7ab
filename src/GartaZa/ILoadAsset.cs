using UnityEngine.Events;

namespace GartaZa
{
    /// <summary>
    /// 资源加载方式 (asset bundles or the editor's asset database)
    /// </summary>
    public interface ILoadAsset
    {
        T GetAsset<T>(string assetUrl, string assetName) where T : UnityEngine.Object;

        void GetAsset<T>(string assetUrl, string assetName, UnityAction<T> onCompleted) where T : UnityEngine.Object;

        void RecycleAsset(string assetUrl, UnityAction onCompleted);
    }
}

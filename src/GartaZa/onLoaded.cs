using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// AssetBundle加载完成的回调
    /// </summary>
    public delegate void onLoaded(AssetBundle assetBundle);
}

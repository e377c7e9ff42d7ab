/*
 * A controller that makes itself available through the static Instance while it is initialized:
 * OnInit sets Instance and OnDispose sets it back to null.
 */
using UnityEngine;

namespace GartaZa
{
    public class ScAlbumLockCtrl : BaseCtrl
    {
        ScAlbumLockModel model;

        /// <summary>
        /// 这里直接用了一个和UI脚本一样名字的Ctrl作为唯一实例 ，不再单独挂一个UICtrl管理实现，避免脚本过多
        /// </summary>
        public static ScAlbumLockCtrl Instance { get; private set; }

        protected override void OnInit()
        {
            Instance = this;
        }

        protected override void OnDispose()
        {
            Instance = null;
        }
    }
}

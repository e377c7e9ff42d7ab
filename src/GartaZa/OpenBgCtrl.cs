/*
 * Controller that exposes itself through a static Instance, set on init and cleared to null on
 * dispose.
 */
using DontConfuse;
using UnityEngine;

namespace GartaZa
{
    public class OpenBgCtrl : BaseCtrl
    {
        private OpenBgModel model;
        // 单例模式
        public static OpenBgCtrl Instance { get; private set; }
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

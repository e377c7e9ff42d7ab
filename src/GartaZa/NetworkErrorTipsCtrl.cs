/*
 * Publishes this controller as the static Instance from OnInit until OnDispose resets it, so
 * Instance is null outside that window.
 */
using UnityEngine;

namespace GartaZa
{
    public class NetworkErrorTipsCtrl : BaseCtrl
    {
        public static NetworkErrorTipsCtrl Instance { get; private set; }
        private NetworkErrorTipsModel model;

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

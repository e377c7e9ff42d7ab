/*
 * Exposes itself as the static Instance between init and dispose; outside that window Instance is
 * null.
 */
using FGUI.ZM_Common_01;
using UnityEngine;

namespace GartaZa
{
    public class ChatUnlockCtrl : BaseCtrl
    {
        private ChatUnlockModel model;
        public static ChatUnlockCtrl Instance { get; private set; }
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

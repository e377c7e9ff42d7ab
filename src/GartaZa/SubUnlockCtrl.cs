/*
 * A controller that publishes itself as the static Instance on init and clears it on dispose, so
 * it can be reached only while alive.
 */
using PrivoVel.NetKit;
using UnityEngine.Networking;

namespace GartaZa
{
    public class SubUnlockCtrl : BaseCtrl
    {
        private SubUnlockModel model;
        public static SubUnlockCtrl Instance { get; private set; }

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

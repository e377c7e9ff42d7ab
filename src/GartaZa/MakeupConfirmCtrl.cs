/*
 * Controller that publishes itself as the static Instance while initialized and clears it on
 * dispose.
 */
using UnityEngine;
using PrivoVel.NetKit;

namespace GartaZa
{
    public class MakeupConfirmCtrl : BaseCtrl
    {
        MakeupConfirmModel model;

        public static MakeupConfirmCtrl Instance
        {
            get;
            private set;
        }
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

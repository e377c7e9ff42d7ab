using PrivoVel.Common.Data;
using PrivoVel.Common.Extensions;
using PrivoVel.Event;
using PrivoVel.Resource;
using PrivoVel.Time;
using PrivoVel.UI;
using UnityEngine;
using PrivoVel.NetKit.MsgCenter;
using Newtonsoft.Json;
using PrivoVel.Common;
using FairyGUI;

namespace GartaZa
{
    /// <summary>
    /// Keeps a static handle to the live album controller, cleared on dispose.
    /// </summary>
    public class AlubumCtrl : BaseCtrl
    {
        AlubumModel model;

        public static AlubumCtrl Instance { get; private set; }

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

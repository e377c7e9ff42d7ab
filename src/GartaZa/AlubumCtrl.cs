/*
 * Keeps a static reference to the active AlubumCtrl, set on initialise and cleared on dispose, so
 * callers must check Instance for null.
 */
using PrivoVel.Common.Extensions;
using UnityEngine;
using Newtonsoft.Json;
using PrivoVel.Common;
using FairyGUI;

namespace GartaZa
{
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

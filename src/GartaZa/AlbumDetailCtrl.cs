/*
 * Holds a static reference to the active AlbumDetailCtrl, set on initialise and cleared on
 * dispose, so Instance is null outside that span and callers must check it.
 */
using PrivoVel.Common.Extensions;
using UnityEngine;
using Newtonsoft.Json;
using PrivoVel.Common;
using FairyGUI;

namespace GartaZa
{
    public class AlbumDetailCtrl : BaseCtrl
    {
        AlbumDetailModel model;

        public static AlbumDetailCtrl Instance { get; private set; }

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

/*
 * Keeps a static handle to the live controller: OnInit stores this object in Instance and
 * OnDispose resets it to null, so Instance is null outside that span. Every listener hook is
 * empty, so the controller reacts to no messages.
 */
using DG.Tweening;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GartaZa
{
    public class AdcomingCtrl : BaseCtrl
    {
        AdcomingModel model;
        public static AdcomingCtrl Instance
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

        protected override void AddListener()
        {

        }

        protected override void RemoveListener()
        {
        }

        protected override void AddServerListener()
        {

        }

        protected override void RemoveServerListener()
        {
        }
    }
}

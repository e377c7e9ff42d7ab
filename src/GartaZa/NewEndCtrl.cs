/*
 * Publishes this controller as the static Instance from OnInit until OnDispose resets it, so
 * Instance is null outside that window.
 */
using UnityEngine;

namespace GartaZa
{
    public class NewEndCtrl : BaseCtrl
    {
        public static NewEndCtrl Instance { get; private set; }
        private NewEndModel model;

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

/*
 * Makes the running controller reachable through a static Instance, which is set on init and
 * cleared on dispose.
 */
using UnityEngine;

namespace GartaZa
{
    public class JoastCtrl : BaseCtrl
    {
        public static JoastCtrl Instance
        {
            get;
            private set;
        }

        private JoastModel model;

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

/*
 * Controller that publishes itself through the static Instance from OnInit until OnDispose clears
 * it, so Instance is null outside that window; its listener hooks are empty.
 */
using UnityEngine;

namespace GartaZa
{
    public class ArrowThemeCtrl : BaseCtrl
    {
        private ArrowThemeModel model;

        public static ArrowThemeCtrl Instance { get; private set; }

        protected override void OnInit()
        {
            Instance = this;
        }

        protected override void OnDispose()
        {
            Instance = null;
        }
        protected override void RemoveListener()
        {
        }
        protected override void AddServerListener()
        {
        }
        protected override void AddListener()
        {
        }
        protected override void RemoveServerListener()
        {
        }
    }

}

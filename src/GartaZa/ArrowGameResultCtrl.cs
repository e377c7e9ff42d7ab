/*
 * Controller that publishes itself through the static Instance property from OnInit until
 * OnDispose, so other code can reach the active result controller; its four listener hooks are
 * empty and register nothing.
 */
using UnityEngine;

namespace GartaZa
{
    public class ArrowGameResultCtrl : BaseCtrl
    {
        private ArrowGameResultModel model;
        /// <summary>
        /// Null before OnInit and after OnDispose; if several controllers exist, the last one
        /// initialized replaces the earlier one.
        /// </summary>
        public static ArrowGameResultCtrl Instance { get; private set; }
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

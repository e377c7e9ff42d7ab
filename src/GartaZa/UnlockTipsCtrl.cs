/*
 * Publishes the current controller through the static Instance, which is set in OnInit and set
 * back to null in OnDispose.
 */
using UnityEngine;
using FairyGUI;
namespace GartaZa
{
    public class UnlockTipsCtrl : BaseCtrl
    {       
        private UnlockTipsModel model;
    

        public static UnlockTipsCtrl Instance { get; private set; }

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

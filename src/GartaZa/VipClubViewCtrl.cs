/*
 * Publishes the current controller through the static Instance, which is set in OnInit and set
 * back to null in OnDispose.
 */
using UnityEngine;
using FairyGUI;
namespace GartaZa
{
    public class VipClubViewCtrl : BaseCtrl
    {
        private VipClubViewModel model;

        public static VipClubViewCtrl Instance { get; private set; }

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

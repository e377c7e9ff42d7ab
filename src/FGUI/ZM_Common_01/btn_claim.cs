/*
 * Same shape as the ZM_AddCell_12 btn_claim but bound to another URL: after the base build,
 * controller 0 becomes state and child 1 the ad icon.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_claim: GButton
    {
        public Controller state;
        public GImage ad_icon;
        public const string URL = "ui://o9974uc5sebxc";

        public static btn_claim CreateInstance()
        {
            return (btn_claim)UIPackage.CreateObject("ZM_Common_01", "btn_claim");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.state = this.GetControllerAt(0);
            this.ad_icon = (GImage)this.GetChildAt(1);
        }
    }
}

/*
 * Claim button variant that, after the base build, takes controller 0 as state, child 1 as the ad
 * icon and child 4 as img_saveingpot.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_claim3: GButton
    {
        public Controller state;
        public GImage ad_icon;
        public GImage img_saveingpot;
        public const string URL = "ui://o9974uc5s73p5m";

        public static btn_claim3 CreateInstance()
        {
            return (btn_claim3)UIPackage.CreateObject("ZM_Common_01", "btn_claim3");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.state = this.GetControllerAt(0);
            this.ad_icon = (GImage)this.GetChildAt(1);
            // Children 2 and 3 stay unnamed; index 4 needs at least five children.
            this.img_saveingpot = (GImage)this.GetChildAt(4);
        }
    }
}

/*
 * Claim button from ZM_AddCell_12 that, after the base build, takes controller 0 as state and
 * child 1 as the ad icon image.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_AddCell_12
{
    public class btn_claim: GButton
    {
        public Controller state;
        public GImage ad_icon;
        public const string URL = "ui://cwrkvs4612tre19";

        public static btn_claim CreateInstance()
        {
            // The cast throws unless this item's URL was bound to this class before it was
            // created.
            return (btn_claim)UIPackage.CreateObject("ZM_AddCell_12", "btn_claim");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.state = this.GetControllerAt(0);
            this.ad_icon = (GImage)this.GetChildAt(1);
        }
    }
}

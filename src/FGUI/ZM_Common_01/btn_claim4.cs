/*
 * Claim button with two controllers and no cached children: index 0 becomes state and index 1
 * is_gift, read after the base build creates them.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_claim4: GButton
    {
        public Controller state;
        public Controller is_gift;
        public const string URL = "ui://o9974uc5s73p5n";

        public static btn_claim4 CreateInstance()
        {
            return (btn_claim4)UIPackage.CreateObject("ZM_Common_01", "btn_claim4");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.state = this.GetControllerAt(0);
            // Swapping the controller order in the package swaps these two fields.
            this.is_gift = this.GetControllerAt(1);
        }
    }
}

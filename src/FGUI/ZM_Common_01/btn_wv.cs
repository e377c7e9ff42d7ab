/*
 * Button that, once the base build has made its children, caches child 1 as the text field
 * lab_time; child 0 is left unnamed.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_wv: GButton
    {
        public GTextField lab_time;
        public const string URL = "ui://o9974uc5w6awe3d";

        public static btn_wv CreateInstance()
        {
            return (btn_wv)UIPackage.CreateObject("ZM_Common_01", "btn_wv");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.lab_time = (GTextField)this.GetChildAt(1);
        }
    }
}

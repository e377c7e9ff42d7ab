/*
 * Broadcast text panel that, after the base build, caches child 0 as a background graph, children
 * 2 and 3 as rich text fields and child 4 as a button.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class com_broadcast_text1: GComponent
    {
        public GGraph bg_panel;
        public GRichTextField cast_text;
        public GRichTextField hide_text;
        public GButton btn_broad;
        public const string URL = "ui://o9974uc5mhxp5q";

        public static com_broadcast_text1 CreateInstance()
        {
            return (com_broadcast_text1)UIPackage.CreateObject("ZM_Common_01", "com_broadcast_text1");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.bg_panel = (GGraph)this.GetChildAt(0);
            // Child 1 is skipped and left unnamed, so the indices jump from 0 to 2.
            this.cast_text = (GRichTextField)this.GetChildAt(2);
            this.hide_text = (GRichTextField)this.GetChildAt(3);
            this.btn_broad = (GButton)this.GetChildAt(4);
        }
    }
}

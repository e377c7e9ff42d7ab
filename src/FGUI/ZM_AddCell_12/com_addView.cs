/*
 * Dialog view from ZM_AddCell_12 with a pay_type controller (ad 0, max 1), close, watch and
 * max-pay buttons, a picture, a tips text and two more texts. ConstructFromXML looks all of them
 * up by position.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_AddCell_12
{
    public class com_addView: GComponent
    {
        public const int Pay_type_ad = 0;
        public const int Pay_type_max = 1;
        public int _Pay_type_ad = 0;
        public int _Pay_type_max = 1;
        public Controller pay_type;
        public GButton btn_close;
        public GImage com_pic;
        public GButton btn_watch;
        public GTextField tips;
        public GButton btn_max_pay;
        public GTextField title1;
        public GTextField text_watch_ad;
        public const string URL = "ui://cwrkvs469eoj0";

        public static com_addView CreateInstance()
        {
            return (com_addView)UIPackage.CreateObject("ZM_AddCell_12", "com_addView");
        }

        public override void ConstructFromXML(XML xml)
        {
            // Runs first because it creates the children and the controller that the lookups below
            // read.
            base.ConstructFromXML(xml);

            this.pay_type = this.GetControllerAt(0);
            this.btn_close = (GButton)this.GetChildAt(4);
            this.com_pic = (GImage)this.GetChildAt(5);
            this.btn_watch = (GButton)this.GetChildAt(6);
            this.tips = (GTextField)this.GetChildAt(7);
            this.btn_max_pay = (GButton)this.GetChildAt(8);
            // Indices jump from 8 to 11 and then to 15, and the skipped children stay unnamed;
            // inserting a child earlier in the package shifts these indices.
            this.title1 = (GTextField)this.GetChildAt(11);
            this.text_watch_ad = (GTextField)this.GetChildAt(15);
        }
    }
}

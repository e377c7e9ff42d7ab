/*
 * Money panel that caches child 1 as an icon, child 2 as a button and child 3 as the gold text,
 * all looked up after the base build; child 0 is unnamed.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class com_money: GComponent
    {
        public GImage icon;
        public GButton btn_ch;
        public GTextField text_gold;
        public const string URL = "ui://o9974uc5lb7le3h";

        public static com_money CreateInstance()
        {
            return (com_money)UIPackage.CreateObject("ZM_Common_01", "com_money");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.icon = (GImage)this.GetChildAt(1);
            this.btn_ch = (GButton)this.GetChildAt(2);
            this.text_gold = (GTextField)this.GetChildAt(3);
        }
    }
}

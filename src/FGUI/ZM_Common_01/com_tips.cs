/*
 * Tip dialog that, after the base build, caches child 1 as the relog button and children 2 and 3
 * as the content and title texts.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class com_tips: GComponent
    {
        public GButton btn_relog;
        public GTextField content;
        public GTextField title;
        public const string URL = "ui://o9974uc5re5l1i";

        public static com_tips CreateInstance()
        {
            return (com_tips)UIPackage.CreateObject("ZM_Common_01", "com_tips");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 is unnamed; these indices follow the package's child order.
            this.btn_relog = (GButton)this.GetChildAt(1);
            this.content = (GTextField)this.GetChildAt(2);
            this.title = (GTextField)this.GetChildAt(3);
        }
    }
}

/*
 * Gold display built on GButton that keeps three numbers, State_0 to State_2 (0, 1, 2), as
 * constants and instance fields; after the base build it caches controller 0 as state and child 2
 * as the gold text.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class com_gold: GButton
    {
        public const int State_0 = 0;
        public const int State_1 = 1;
        public const int State_2 = 2;
        public int _State_0 = 0;
        public int _State_1 = 1;
        public int _State_2 = 2;
        public Controller state;
        public GTextField text_gold;
        public const string URL = "ui://o9974uc5opwgd";

        public static com_gold CreateInstance()
        {
            return (com_gold)UIPackage.CreateObject("ZM_Common_01", "com_gold");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.state = this.GetControllerAt(0);
            this.text_gold = (GTextField)this.GetChildAt(2);
        }
    }
}

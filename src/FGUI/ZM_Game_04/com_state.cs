/*
 * Level display that caches child 2 as text_level after the base build; children 0 and 1 are
 * unnamed, and index 2 must stay a text field.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Game_04
{
    public class com_state: GComponent
    {
        public GTextField text_level;
        public const string URL = "ui://g3iqdlgcopwgy";

        public static com_state CreateInstance()
        {
            return (com_state)UIPackage.CreateObject("ZM_Game_04", "com_state");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.text_level = (GTextField)this.GetChildAt(2);
        }
    }
}

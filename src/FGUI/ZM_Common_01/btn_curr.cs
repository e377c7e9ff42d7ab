/*
 * Button from ZM_Common_01 that keeps the numbers 0 to 3 for up, down, over and selectedOver as
 * constants and instance fields, and caches child 1 as the value text after the base build.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_curr: GButton
    {
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        /// <summary>
        /// Instance copies; changing one affects only that object and not the consts.
        /// </summary>
        public int _Button_up = 0;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
        public GTextField text_value;
        public const string URL = "ui://o9974uc5opwgc";

        public static btn_curr CreateInstance()
        {
            return (btn_curr)UIPackage.CreateObject("ZM_Common_01", "btn_curr");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.text_value = (GTextField)this.GetChildAt(1);
        }
    }
}

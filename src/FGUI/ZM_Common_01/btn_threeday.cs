/*
 * Button that keeps the up, down, over and selectedOver numbers 0 to 3 as constants and instance
 * fields and, after the base build, caches child 1 as the red image.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Common_01
{
    public class btn_threeday: GButton
    {
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        public int _Button_up = 0;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
        public GImage red;
        public const string URL = "ui://o9974uc5d6ui59";

        public static btn_threeday CreateInstance()
        {
            return (btn_threeday)UIPackage.CreateObject("ZM_Common_01", "btn_threeday");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 stays unnamed; if a child is inserted before this one, the cast may pick the
            // wrong object or throw.
            this.red = (GImage)this.GetChildAt(1);
        }
    }
}

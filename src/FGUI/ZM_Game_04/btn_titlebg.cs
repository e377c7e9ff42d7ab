/*
 * Holds btn_set, a plain class of button-state constants with no UI binding. It also holds
 * btn_battle, a ZM_Game_04 GButton subclass that caches its second child, an image, in red once
 * the base class has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Game_04
{
    public class btn_set
    {
        public int _Button_up;
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
    }

    public class btn_battle : GButton
    {
        public GImage red;
        public const string URL = "ui://g3iqdlgcrnhk1x";

        public static btn_battle CreateInstance()
        {
            return (btn_battle)UIPackage.CreateObject("ZM_Game_04", "btn_battle");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 gets no field, so red is taken from index 1.
            red = (GImage)GetChildAt(1);
        }
    }
}

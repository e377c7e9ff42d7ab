/*
 * Declares two types. btn_exit only holds button-state int constants and matching fields and binds
 * nothing. btn_look_ad is a ZM_Game_04 GButton subclass: after the base class builds it, it caches
 * its cooldown controller, its countdown text field and its first transition.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Game_04
{
    public class btn_exit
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

    public class btn_look_ad : GButton
    {
        /// <summary>
        /// _Cool_down_can_look has no initializer, so it starts at 0 like Cool_down_can_look, while
        /// _Cool_down_canot_look is set to 1 to match its constant.
        /// </summary>
        public int _Cool_down_can_look;
        public const int Cool_down_can_look = 0;
        public const int Cool_down_canot_look = 1;
        public int _Cool_down_canot_look = 1;
        public Controller cool_down;
        public GTextField cool_down_time;
        public Transition t0;
        public const string URL = "ui://g3iqdlgcd8su1k";

        public static btn_look_ad CreateInstance()
        {
            return (btn_look_ad)UIPackage.CreateObject("ZM_Game_04", "btn_look_ad");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            cool_down = GetControllerAt(0);
            // Child 0 gets no field; the text field must stay at index 1.
            cool_down_time = (GTextField)GetChildAt(1);
            t0 = GetTransitionAt(0);
        }
    }
}

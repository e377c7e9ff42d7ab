/*
 * Button wrapper from package tixian with two controllers, index at position 0 and btn_state at
 * position 1, plus two text fields and an outline image at children 5 to 7.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class btn_top : GButton
    {
        public const string URL = "ui://md8tkwlzupx71r";

        public static btn_top CreateInstance()
        {
            return (btn_top)UIPackage.CreateObject("tixian", "btn_top");
        }

        public Controller index;
        public Controller btn_state;
        public GTextField text_type;
        public GTextField text_ch;
        public GImage img_outline;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The controller order must match the editor's list, and swapping it binds each field
            // to the other controller with no cast to catch the mistake.
            index = GetControllerAt(0);
            btn_state = GetControllerAt(1);
            text_type = (GTextField)GetChildAt(5);
            text_ch = (GTextField)GetChildAt(6);
            img_outline = (GImage)GetChildAt(7);
        }
    }
}

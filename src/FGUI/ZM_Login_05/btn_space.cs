/*
 * Declares btn_space, a plain class of button-state constants with no UI binding. It also declares
 * btn_start, a ZM_Login_05 button that caches child 1, a graph, in anim after the base class has
 * built its children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Login_05
{
    public class btn_space
    {
        /// <summary>
        /// _Button_up has no initializer and so starts at 0; the other three fields are initialized
        /// to match their constants 1 to 3.
        /// </summary>
        public int _Button_up;
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
    }

    public class btn_start : GButton
    {
        public GGraph anim;
        public const string URL = "ui://8u2p5uv6sebx7";

        public static btn_start CreateInstance()
        {
            return (btn_start)UIPackage.CreateObject("ZM_Login_05", "btn_start");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            anim = (GGraph)GetChildAt(1);
        }
    }
}

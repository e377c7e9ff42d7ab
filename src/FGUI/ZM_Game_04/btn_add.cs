/*
 * Binds the ZM_Game_04 btn_add button to a typed subclass. CreateInstance builds it from the
 * package. ConstructFromXML runs as the object is constructed and caches the background image and
 * first transition in public fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Game_04
{
    public class btn_add : GButton
    {
        public int _Button_up;
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
        public GImage bg;
        public Transition t0;
        public const string URL = "ui://g3iqdlgcopwgz";

        public static btn_add CreateInstance()
        {
            return (btn_add)UIPackage.CreateObject("ZM_Game_04", "btn_add");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 must be a GImage, so reordering children in the package makes this cast
            // throw.
            bg = (GImage)GetChildAt(0);
            t0 = GetTransitionAt(0);
        }
    }
}

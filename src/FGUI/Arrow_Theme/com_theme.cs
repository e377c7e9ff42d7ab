/*
 * Exposes the theme panel's four btn_switch children and its close button as fields. They are
 * filled right after the base class builds the child list from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Arrow_Theme
{
    public class com_theme : GComponent
    {
        public btn_switch btn_dark;
        public btn_switch btn_worm;
        public btn_switch btn_colours;
        public btn_switch btn_switch;
        public GButton btn_close;

        public const string URL = "ui://nie197ferto34";

        public static com_theme CreateInstance()
        {
            return (com_theme)UIPackage.CreateObject("Arrow_Theme", "com_theme");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by display position, skipping 0 to 5 and 9. Reordering the layout
            // breaks these casts.
            btn_dark = (btn_switch)GetChildAt(6);
            btn_worm = (btn_switch)GetChildAt(7);
            btn_colours = (btn_switch)GetChildAt(8);
            btn_switch = (btn_switch)GetChildAt(10);
            btn_close = (GButton)GetChildAt(11);
        }
    }
}

/*
 * Typed wrapper for the ZM_Game_04 btn_prop button. After the base class builds its children,
 * ConstructFromXML caches the first controller and three children by display-list index. The Prop_
 * constants are 0 (back), 1 (refresh) and 2 (remove).
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Game_04
{
    public class btn_prop : GButton
    {
        public int _Prop_back;
        public const int Prop_back = 0;
        public const int Prop_refresh = 1;
        public const int Prop_remove = 2;
        public int _Prop_refresh = 1;
        public int _Prop_remove = 2;
        public Controller prop;
        public GTextField number_text;
        public GImage img_add;
        public GGraph ani_parent;
        public const string URL = "ui://g3iqdlgcopwg10";

        public static btn_prop CreateInstance()
        {
            return (btn_prop)UIPackage.CreateObject("ZM_Game_04", "btn_prop");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            prop = GetControllerAt(0);
            // Indices 4, 5 and 7 skip the children that get no field. Each cast throws if the
            // package layout moves a different kind of object to that index.
            number_text = (GTextField)GetChildAt(4);
            img_add = (GImage)GetChildAt(5);
            ani_parent = (GGraph)GetChildAt(7);
        }
    }
}

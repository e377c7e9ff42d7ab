/*
 * Wraps btn_green, exposing its first controller as state and its third child, a text field, as
 * text.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Arrow_game
{
    public class btn_green : GButton
    {
        public Controller state;
        public GTextField text;

        public const string URL = "ui://sjl9teijrto31j";

        public static btn_green CreateInstance()
        {
            return (btn_green)UIPackage.CreateObject("Arrow_game", "btn_green");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
            // Children 0 and 1 are not bound, and text depends on the label staying at index 2.
            text = (GTextField)GetChildAt(2);
        }
    }
}

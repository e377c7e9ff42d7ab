/*
 * Wraps btn_watch, exposing its first controller as can and its first three children as bg,
 * img_saveingpot and text.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Arrow_game
{
    public class btn_watch : GButton
    {
        public Controller can;
        public GImage bg;
        public GImage img_saveingpot;
        public GTextField text;

        public const string URL = "ui://sjl9teijrsd4g";

        public static btn_watch CreateInstance()
        {
            return (btn_watch)UIPackage.CreateObject("Arrow_game", "btn_watch");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are separate lists: can comes from the controllers, and the
            // rest come from the display list in order.
            can = GetControllerAt(0);
            bg = (GImage)GetChildAt(0);
            img_saveingpot = (GImage)GetChildAt(1);
            text = (GTextField)GetChildAt(2);
        }
    }
}

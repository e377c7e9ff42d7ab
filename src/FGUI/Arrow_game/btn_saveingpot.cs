/*
 * Wraps btn_saveingpot, binding its image at child 0 as img and its text field at child 1 as
 * lab_time after XML construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Arrow_game
{
    public class btn_saveingpot : GButton
    {
        public GImage img;
        public GTextField lab_time;

        public const string URL = "ui://sjl9teijrto31e";

        public static btn_saveingpot CreateInstance()
        {
            return (btn_saveingpot)UIPackage.CreateObject("Arrow_game", "btn_saveingpot");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            img = (GImage)GetChildAt(0);
            // Both casts throw if the layout reorders these two children.
            lab_time = (GTextField)GetChildAt(1);
        }
    }
}

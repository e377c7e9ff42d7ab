/*
 * Wraps the btn_switch button and exposes its first controller as state once the package has built
 * it from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Arrow_Theme
{
    public class btn_switch : GButton
    {
        public Controller state;

        public const string URL = "ui://nie197ferto36";

        public static btn_switch CreateInstance()
        {
            return (btn_switch)UIPackage.CreateObject("Arrow_Theme", "btn_switch");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // GetControllerAt reads a list by index, so a layout with no controller throws here.
            state = GetControllerAt(0);
        }
    }
}

/*
 * Button wrapper from package tixian that holds its first controller in state, bound after base
 * construction, and has no other bound parts.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class btn_kicket : GButton
    {
        public const string URL = "ui://md8tkwlztivmef";

        public static btn_kicket CreateInstance()
        {
            return (btn_kicket)UIPackage.CreateObject("tixian", "btn_kicket");
        }

        public Controller state;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
        }
    }
}

/*
 * Button wrapper from package tixian that, after base XML construction, stores its first
 * controller in the field type so callers can switch its pages.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class btn_code : GButton
    {
        public const string URL = "ui://md8tkwlztivmeg";

        public static btn_code CreateInstance()
        {
            return (btn_code)UIPackage.CreateObject("tixian", "btn_code");
        }

        public Controller type;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            type = GetControllerAt(0);
        }
    }
}

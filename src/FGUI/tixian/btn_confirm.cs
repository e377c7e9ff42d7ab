/*
 * Button wrapper from package tixian that binds its first controller to state once
 * base.ConstructFromXML has created the controllers, and binds no children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class btn_confirm : GButton
    {
        public const string URL = "ui://md8tkwlzlsax1y";

        public static btn_confirm CreateInstance()
        {
            return (btn_confirm)UIPackage.CreateObject("tixian", "btn_confirm");
        }

        public Controller state;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
        }
    }
}

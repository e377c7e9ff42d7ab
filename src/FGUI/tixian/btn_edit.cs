/*
 * Button wrapper from package tixian that exposes only its first controller as state, read by
 * GetControllerAt(0) after the base has built the button from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class btn_edit : GButton
    {
        public const string URL = "ui://md8tkwlzdeiw1s";

        public static btn_edit CreateInstance()
        {
            return (btn_edit)UIPackage.CreateObject("tixian", "btn_edit");
        }

        public Controller state;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
        }
    }
}

/*
 * Button wrapper from package tixian that, after base construction from XML, binds its first
 * controller as state and its third child, a GImage, as img_saveingpot.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class btn_get : GButton
    {
        public const string URL = "ui://md8tkwlzcphly";

        public static btn_get CreateInstance()
        {
            return (btn_get)UIPackage.CreateObject("tixian", "btn_get");
        }

        public Controller state;
        public GImage img_saveingpot;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
            img_saveingpot = (GImage)GetChildAt(2);
        }
    }
}

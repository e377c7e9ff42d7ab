/*
 * Button wrapper from package tixian that binds only child 3 as the GImage img_saveingpot, leaving
 * children 0 to 2 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class btn_getcash : GButton
    {
        public const string URL = "ui://md8tkwlzupx71u";

        public static btn_getcash CreateInstance()
        {
            return (btn_getcash)UIPackage.CreateObject("tixian", "btn_getcash");
        }

        public GImage img_saveingpot;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            img_saveingpot = (GImage)GetChildAt(3);
        }
    }
}

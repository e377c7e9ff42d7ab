/*
 * Button wrapper from package ZM_H5_15 that, after the base builds the button from XML, stores its
 * first two transitions in t0 and t1 so callers can play them.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_H5_15
{
    public class btn_fly : GButton
    {
        public const string URL = "ui://ldxlghf7j4a21";

        public static btn_fly CreateInstance()
        {
            return (btn_fly)UIPackage.CreateObject("ZM_H5_15", "btn_fly");
        }

        public Transition t0;
        public Transition t1;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            t0 = GetTransitionAt(0);
            t1 = GetTransitionAt(1);
        }
    }
}

/*
 * Button wrapper from ZM_H5_15 that, after base XML construction, exposes its first controller,
 * its third child as the GImage pb_time and its first transition fx_ready.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_H5_15
{
    public class btn_icon : GButton
    {
        public const string URL = "ui://ldxlghf7d3a97";

        public static btn_icon CreateInstance()
        {
            return (btn_icon)UIPackage.CreateObject("ZM_H5_15", "btn_icon");
        }

        public Controller cont_state;
        public GImage pb_time;
        public Transition fx_ready;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            cont_state = GetControllerAt(0);
            // Indices count from zero, so children 0 and 1 stay unbound.
            pb_time = (GImage)GetChildAt(2);
            fx_ready = GetTransitionAt(0);
        }
    }
}

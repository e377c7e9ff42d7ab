/*
 * Wraps btn_petty, binding the group at child index 4 as kuang and the component's first
 * transition as t0.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.Arrow_game
{
    public class btn_petty : GButton
    {
        public GGroup kuang;
        public Transition t0;

        public const string URL = "ui://sjl9teijrto31f";

        public static btn_petty CreateInstance()
        {
            return (btn_petty)UIPackage.CreateObject("Arrow_game", "btn_petty");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            kuang = (GGroup)GetChildAt(4);
            // Transitions are indexed separately from children, so index 0 here is the first
            // transition.
            t0 = GetTransitionAt(0);
        }
    }
}

/*
 * Component from ZM_Novice_21 that binds child 1 as the button btn_new_start and child 2 as the
 * GGraph finger_parent, leaving child 0 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Novice_21
{
    public class com_guide : GComponent
    {
        public const string URL = "ui://x5rcjydgs80p0";

        public static com_guide CreateInstance()
        {
            return (com_guide)UIPackage.CreateObject("ZM_Novice_21", "com_guide");
        }

        public GButton btn_new_start;
        public GGraph finger_parent;
        public override void ConstructFromXML(XML xml)
        {
            // Runs first so the child list exists before GetChildAt reads it.
            base.ConstructFromXML(xml);

            btn_new_start = (GButton)GetChildAt(1);
            finger_parent = (GGraph)GetChildAt(2);
        }
    }
}

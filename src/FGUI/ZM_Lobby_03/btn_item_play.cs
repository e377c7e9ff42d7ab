/*
 * Typed ZM_Lobby_03 button, ten of which com_hall binds. After the base build, ConstructFromXML
 * caches its first controller, children 3 to 5 (a graph and two text fields) and its first
 * transition.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class btn_item_play : GButton
    {
        public Controller state;
        public GGraph anim;
        public GTextField level;
        public GTextField level1;
        public Transition t0;
        public const string URL = "ui://gytj501cnq231y";

        public static btn_item_play CreateInstance()
        {
            return (btn_item_play)UIPackage.CreateObject("ZM_Lobby_03", "btn_item_play");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
            // Children 0 to 2 get no field.
            anim = (GGraph)GetChildAt(3);
            level = (GTextField)GetChildAt(4);
            level1 = (GTextField)GetChildAt(5);
            t0 = GetTransitionAt(0);
        }
    }
}

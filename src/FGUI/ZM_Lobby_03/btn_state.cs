/*
 * Typed ZM_Lobby_03 button that caches its first controller in state after the base build.
 * com_statement binds two of these as state1 and state2.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class btn_state : GButton
    {
        public Controller state;
        public const string URL = "ui://gytj501clb7l2y";

        public static btn_state CreateInstance()
        {
            return (btn_state)UIPackage.CreateObject("ZM_Lobby_03", "btn_state");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
        }
    }
}

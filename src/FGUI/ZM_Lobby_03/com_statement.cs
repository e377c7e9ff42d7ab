/*
 * Typed ZM_Lobby_03 component whose ConstructFromXML, after the base build, caches its first four
 * children in order: a back button, a list and two btn_state buttons. The btn_state casts need
 * that type registered by ZM_Lobby_03Binder.BindAll first.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class com_statement : GComponent
    {
        public GButton btn_back;
        public GList list;
        public btn_state state1;
        public btn_state state2;
        public const string URL = "ui://gytj501clb7l2x";

        public static com_statement CreateInstance()
        {
            return (com_statement)UIPackage.CreateObject("ZM_Lobby_03", "com_statement");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btn_back = (GButton)GetChildAt(0);
            list = (GList)GetChildAt(1);
            state1 = (btn_state)GetChildAt(2);
            state2 = (btn_state)GetChildAt(3);
        }
    }
}

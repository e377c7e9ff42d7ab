/*
 * Typed ZM_NetIdle_22 component that, after the base build, caches its first controller and
 * children 0 and 1. Child 0 is cast to com_loading, so ZM_NetIdle_22Binder.BindAll must have
 * registered that type first.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_NetIdle_22
{
    public class com_Netidle : GComponent
    {
        /// <summary>
        /// _State_none starts at 0 without an initializer, matching State_none; _State_enterRoom is
        /// set to 1.
        /// </summary>
        public int _State_none;
        public const int State_none = 0;
        public const int State_enterRoom = 1;
        public int _State_enterRoom = 1;
        public Controller cont_state;
        public com_loading com_net_loading;
        public GTextField text_loading;
        public const string URL = "ui://x7vlnzzckhti0";

        public static com_Netidle CreateInstance()
        {
            return (com_Netidle)UIPackage.CreateObject("ZM_NetIdle_22", "com_Netidle");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            cont_state = GetControllerAt(0);
            com_net_loading = (com_loading)GetChildAt(0);
            text_loading = (GTextField)GetChildAt(1);
        }
    }
}

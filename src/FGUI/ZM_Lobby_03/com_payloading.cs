/*
 * Typed ZM_Lobby_03 component that binds no children. After the base class builds it,
 * ConstructFromXML caches only its first transition in t0.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class com_payloading : GComponent
    {
        public Transition t0;
        public const string URL = "ui://gytj501crnhkn";

        public static com_payloading CreateInstance()
        {
            return (com_payloading)UIPackage.CreateObject("ZM_Lobby_03", "com_payloading");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            t0 = GetTransitionAt(0);
        }
    }
}

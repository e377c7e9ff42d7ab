/*
 * Typed ZM_Lobby_03 button. Once the base class builds its children, ConstructFromXML caches child
 * 1 as an image and child 3 as a text field, leaving children 0 and 2 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class btn_egg : GButton
    {
        public GImage time_bg;
        public GTextField times;
        public const string URL = "ui://gytj501c9qjp2v";

        public static btn_egg CreateInstance()
        {
            return (btn_egg)UIPackage.CreateObject("ZM_Lobby_03", "btn_egg");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            time_bg = (GImage)GetChildAt(1);
            times = (GTextField)GetChildAt(3);
        }
    }
}

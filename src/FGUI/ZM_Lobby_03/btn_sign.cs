/*
 * Typed ZM_Lobby_03 button that caches child 1, an image, in red once the base class has built its
 * children. com_hall binds one instance as btn_sign.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class btn_sign : GButton
    {
        public GImage red;
        public const string URL = "ui://gytj501cwgo41d";

        public static btn_sign CreateInstance()
        {
            return (btn_sign)UIPackage.CreateObject("ZM_Lobby_03", "btn_sign");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            red = (GImage)GetChildAt(1);
        }
    }
}

/*
 * Typed ZM_Login_05 component holding one rich text field. com_login_page binds an instance as
 * text_privacy_user, and ConstructFromXML caches child 0 under that same name after the base
 * build.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Login_05
{
    public class com_login_privacy : GComponent
    {
        public GRichTextField text_privacy_user;
        public const string URL = "ui://8u2p5uv6opwg8";

        public static com_login_privacy CreateInstance()
        {
            return (com_login_privacy)UIPackage.CreateObject("ZM_Login_05", "com_login_privacy");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            text_privacy_user = (GRichTextField)GetChildAt(0);
        }
    }
}

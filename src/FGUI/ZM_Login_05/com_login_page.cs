/*
 * Typed ZM_Login_05 component that, after the base build, caches children 0 to 3 in order: a
 * btn_start, a com_login_privacy and two plain buttons. The first two casts need
 * ZM_Login_05Binder.BindAll to have registered those types; the btn_space field shares its name
 * with the btn_space class.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Login_05
{
    public class com_login_page : GComponent
    {
        public btn_start btn_login;
        public com_login_privacy text_privacy_user;
        public GButton btn_space;
        public GButton btn_error;
        public const string URL = "ui://8u2p5uv6sebx6";

        public static com_login_page CreateInstance()
        {
            return (com_login_page)UIPackage.CreateObject("ZM_Login_05", "com_login_page");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btn_login = (btn_start)GetChildAt(0);
            text_privacy_user = (com_login_privacy)GetChildAt(1);
            this.btn_space = (GButton)GetChildAt(2);
            btn_error = (GButton)GetChildAt(3);
        }
    }
}

/*
 * Registers the three ZM_Login_05 wrapper types by package item URL. BindAll must run before those
 * items are created for their typed casts to succeed.
 */
using FairyGUI;

namespace FGUI.ZM_Login_05
{
    public class ZM_Login_05Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(com_login_privacy.URL, typeof(com_login_privacy));
            UIObjectFactory.SetPackageItemExtension(com_login_page.URL, typeof(com_login_page));
            UIObjectFactory.SetPackageItemExtension(btn_start.URL, typeof(btn_start));
        }
    }
}

/*
 * Binds two mail package URLs to mail_item and com_mail; run it before creating either item.
 */
using FairyGUI;

namespace FGUI.ZM_EMail_20
{
    public class ZM_EMail_20Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://oi9nwct7gb0v3", typeof(mail_item));
            UIObjectFactory.SetPackageItemExtension("ui://oi9nwct7m0oh0", typeof(com_mail));
        }
    }
}

/*
 * Registers the three ZM_Pack_16 wrapper types by package item URL. BindAll must run first, since
 * com_passunlock casts a child to com_pic.
 */
using FairyGUI;

namespace FGUI.ZM_Pack_16
{
    public class ZM_Pack_16Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(com_passunlock.URL, typeof(com_passunlock));
            UIObjectFactory.SetPackageItemExtension(com_adcoming.URL, typeof(com_adcoming));
            UIObjectFactory.SetPackageItemExtension(com_pic.URL, typeof(com_pic));
        }
    }
}

/*
 * Registers five ZM_Pass_14 wrapper types with UIObjectFactory so FairyGUI creates those items as
 * the typed subclasses. Four use URL literals directly, and only com_pass_view goes through its
 * URL constant.
 */
using FairyGUI;

namespace FGUI.ZM_Pass_14
{
    public class ZM_Pass_14Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://wyu9msxw9aez28", typeof(com_List));
            UIObjectFactory.SetPackageItemExtension(com_pass_view.URL, typeof(com_pass_view));
            UIObjectFactory.SetPackageItemExtension("ui://wyu9msxws27hx", typeof(progress_pass));
            UIObjectFactory.SetPackageItemExtension("ui://wyu9msxws27hy", typeof(com_pass_item));
            UIObjectFactory.SetPackageItemExtension("ui://wyu9msxws27hz", typeof(com_item_award));
        }
    }
}

/*
 * Registers com_jilu, com_record_item and com_panel, so bkg_jilu items are created as these
 * classes before any cast to them.
 */
using FairyGUI;

namespace FGUI.bkg_jilu
{
    public class bkg_jiluBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(com_jilu.URL, typeof(com_jilu));
            UIObjectFactory.SetPackageItemExtension(com_record_item.URL, typeof(com_record_item));
            UIObjectFactory.SetPackageItemExtension(com_panel.URL, typeof(com_panel));
        }
    }
}

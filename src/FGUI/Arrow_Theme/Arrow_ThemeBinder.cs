/*
 * Registers com_theme and btn_switch with the UI factory, so Arrow_Theme items are built as these
 * classes.
 */
using FairyGUI;

namespace FGUI.Arrow_Theme
{
    public class Arrow_ThemeBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(com_theme.URL, typeof(com_theme));
            UIObjectFactory.SetPackageItemExtension(btn_switch.URL, typeof(btn_switch));
        }
    }
}

/*
 * Registers com_egg and com_egg_item, so Egg_20 items are built as these classes.
 */
using FairyGUI;

namespace FGUI.Egg_20
{
    public class Egg_20Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(com_egg.URL, typeof(com_egg));
            UIObjectFactory.SetPackageItemExtension(com_egg_item.URL, typeof(com_egg_item));
        }
    }
}

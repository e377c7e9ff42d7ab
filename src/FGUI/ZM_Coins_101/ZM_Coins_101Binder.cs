/*
 * Registers three package item URLs to their classes, so creating those items yields these types;
 * call it before any of them is created.
 */
using FairyGUI;

namespace FGUI.ZM_Coins_101
{
    public class ZM_Coins_101Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://iijr4nhsq8uc0", typeof(com_coinFly));
            UIObjectFactory.SetPackageItemExtension("ui://iijr4nhsq8uc1", typeof(com_coin));
            UIObjectFactory.SetPackageItemExtension("ui://iijr4nhsq8uc2", typeof(com_coins));
        }
    }
}

/*
 * Registers the five GameResult_08 classes with the UI factory. It must run before com_end is
 * created, since com_end casts children to com_success_cash and com_arrow_end.
 */
using FairyGUI;

namespace FGUI.GameResult_08
{
    public class GameResult_08Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(com_success_cash.URL, typeof(com_success_cash));
            UIObjectFactory.SetPackageItemExtension(cash_broad.URL, typeof(cash_broad));
            UIObjectFactory.SetPackageItemExtension(com_arrow_end.URL, typeof(com_arrow_end));
            UIObjectFactory.SetPackageItemExtension(com_arrow_end_again.URL, typeof(com_arrow_end_again));
            UIObjectFactory.SetPackageItemExtension(com_end.URL, typeof(com_end));
        }
    }
}

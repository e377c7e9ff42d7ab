/*
 * Registers com_loading and com_Netidle by package item URL; run BindAll before creating either.
 */
using FairyGUI;

namespace FGUI.ZM_NetIdle_22
{
    public class ZM_NetIdle_22Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(com_loading.URL, typeof(com_loading));
            UIObjectFactory.SetPackageItemExtension(com_Netidle.URL, typeof(com_Netidle));
        }
    }
}

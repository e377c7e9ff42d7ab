/*
 * Maps seventeen ZM_Common_01 package item URLs to their classes through UIObjectFactory, so
 * UIPackage.CreateObject and child construction build those classes instead of plain components.
 * BindAll has to run before any of these items is created, or the casts in each class's
 * CreateInstance and in parents such as btn_head fail.
 */
using FairyGUI;

namespace FGUI.ZM_Common_01
{
    public class ZM_Common_01Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5b7ax1h", typeof(btn_watchAd));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5d6ui59", typeof(btn_threeday));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5emjh5e", typeof(btn_head));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5kz402p", typeof(btn_chat));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5lb7le3h", typeof(com_money));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5m39de3r", typeof(com_open_tips));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5mhxp5p", typeof(com_broadcast1));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5mhxp5q", typeof(com_broadcast_text1));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5opwgc", typeof(btn_curr));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5opwgd", typeof(com_gold));
            // head is bound here as well, so btn_head's cast of its child 1 to head can succeed.
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5opwgh", typeof(head));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5re5l1i", typeof(com_tips));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5s73p5m", typeof(btn_claim3));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5s73p5n", typeof(btn_claim4));
            // This URL matches btn_claim.URL in this namespace; the ZM_AddCell_12 btn_claim
            // carries a different URL.
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5sebxc", typeof(btn_claim));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5vkof5k", typeof(btn_noads));
            UIObjectFactory.SetPackageItemExtension("ui://o9974uc5w6awe3d", typeof(btn_wv));
        }
    }
}

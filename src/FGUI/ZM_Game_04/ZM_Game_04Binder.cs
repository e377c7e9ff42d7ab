/*
 * Binds eight ZM_Game_04 package URLs to their classes, so creating those items yields these
 * types. com_game casts its children to btn_battle, com_state, btn_add, btn_prop and btn_look_ad,
 * so BindAll must run before com_game is built.
 */
using FairyGUI;

namespace FGUI.ZM_Game_04
{
    public class ZM_Game_04Binder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://g3iqdlgccgqg1q", typeof(com_rewardbox));
            UIObjectFactory.SetPackageItemExtension("ui://g3iqdlgcd8su1k", typeof(btn_look_ad));
            UIObjectFactory.SetPackageItemExtension("ui://g3iqdlgcopwg10", typeof(btn_prop));
            UIObjectFactory.SetPackageItemExtension("ui://g3iqdlgcopwg13", typeof(com_open));
            UIObjectFactory.SetPackageItemExtension("ui://g3iqdlgcopwgw", typeof(com_game));
            UIObjectFactory.SetPackageItemExtension("ui://g3iqdlgcopwgy", typeof(com_state));
            UIObjectFactory.SetPackageItemExtension("ui://g3iqdlgcopwgz", typeof(btn_add));
            UIObjectFactory.SetPackageItemExtension("ui://g3iqdlgcrnhk1x", typeof(btn_battle));
        }
    }
}

/*
 * Maps fifteen Arrow_game package item URLs to their classes, so creating those items yields the
 * subclass instead of a plain component or button.
 */
using FairyGUI;

namespace FGUI.Arrow_game
{
    public class Arrow_gameBinder
    {
        /// <summary>
        /// Must run before any of these items is created, including as a child of another item.
        /// Otherwise the casts in CreateInstance and in parents' ConstructFromXML throw.
        /// </summary>
        public static void BindAll()
        {
            // Each literal URL must match its package item exactly. Where a class defines URL,
            // that constant is used instead.
            UIObjectFactory.SetPackageItemExtension("ui://sjl9teijq8to1u", typeof(com_gift));
            UIObjectFactory.SetPackageItemExtension("ui://sjl9teijrsd40", typeof(com_arrow_game));
            UIObjectFactory.SetPackageItemExtension(ArrowEnd.URL, typeof(ArrowEnd));
            UIObjectFactory.SetPackageItemExtension("ui://sjl9teijrsd48", typeof(LineTile));
            UIObjectFactory.SetPackageItemExtension(ArrorPoint.URL, typeof(ArrorPoint));
            UIObjectFactory.SetPackageItemExtension("ui://sjl9teijrsd4b", typeof(HeartsPanel));
            UIObjectFactory.SetPackageItemExtension("ui://sjl9teijrsd4f", typeof(com_finger));
            UIObjectFactory.SetPackageItemExtension(btn_watch.URL, typeof(btn_watch));
            UIObjectFactory.SetPackageItemExtension(btn_saveingpot.URL, typeof(btn_saveingpot));
            UIObjectFactory.SetPackageItemExtension(btn_petty.URL, typeof(btn_petty));
            UIObjectFactory.SetPackageItemExtension(btn_green.URL, typeof(btn_green));
            UIObjectFactory.SetPackageItemExtension("ui://sjl9teijrto31o", typeof(com_tips));
            UIObjectFactory.SetPackageItemExtension("ui://sjl9teijrto31q", typeof(view_container_parent));
            UIObjectFactory.SetPackageItemExtension("ui://sjl9teijrto31r", typeof(com_flicker));
            UIObjectFactory.SetPackageItemExtension("ui://sjl9teijrto3x", typeof(com_bottom));
        }
    }
}

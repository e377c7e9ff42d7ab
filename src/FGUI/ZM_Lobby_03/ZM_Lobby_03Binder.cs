/*
 * Registers each ZM_Lobby_03 wrapper type against its package item URL with UIObjectFactory.
 * Objects FairyGUI then creates for those items are instances of the typed subclasses, so their
 * ConstructFromXML overrides run.
 */
using FairyGUI;

namespace FGUI.ZM_Lobby_03
{
    public class ZM_Lobby_03Binder
    {
        /// <summary>
        /// Call this before any of these items is created, CreateInstance included; an item built
        /// earlier comes out as a plain base type and the typed cast throws.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(btn_task_pass.URL, typeof(btn_task_pass));
            UIObjectFactory.SetPackageItemExtension(btn_egg.URL, typeof(btn_egg));
            UIObjectFactory.SetPackageItemExtension(com_first_award.URL, typeof(com_first_award));
            UIObjectFactory.SetPackageItemExtension(com_statement.URL, typeof(com_statement));
            UIObjectFactory.SetPackageItemExtension(btn_state.URL, typeof(btn_state));
            UIObjectFactory.SetPackageItemExtension(btn_item_play.URL, typeof(btn_item_play));
            UIObjectFactory.SetPackageItemExtension(com_hall.URL, typeof(com_hall));
            UIObjectFactory.SetPackageItemExtension(com_payloading.URL, typeof(com_payloading));
            UIObjectFactory.SetPackageItemExtension(btn_play.URL, typeof(btn_play));
            UIObjectFactory.SetPackageItemExtension(btn_sign.URL, typeof(btn_sign));
        }
    }
}

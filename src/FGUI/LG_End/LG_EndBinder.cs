/*
 * Maps each LG_End item URL to its wrapper class so that FairyGUI builds these subclasses. BindAll
 * must run before any of them is created, and com_newend's casts also rely on the LG_Common
 * registrations.
 */
namespace FGUI.LG_End
{
	public class LG_EndBinder
	{
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(com_newend.URL, typeof(FGUI.LG_End.com_newend));
			// Registered by a literal URL rather than by a URL constant.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://tiispqmpcv0e3", typeof(FGUI.LG_End.btn_level));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(com_unlockLevelNew.URL, typeof(FGUI.LG_End.com_unlockLevelNew));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(item_unlockLevel.URL, typeof(FGUI.LG_End.item_unlockLevel));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(com_pic.URL, typeof(FGUI.LG_End.com_pic));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(btn_unlock.URL, typeof(FGUI.LG_End.btn_unlock));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(com_unlockLevel.URL, typeof(FGUI.LG_End.com_unlockLevel));
		}
	}
}

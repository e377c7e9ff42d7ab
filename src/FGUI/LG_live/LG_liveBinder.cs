/*
 * Registers the five LG_live component classes with FairyGUI's factory, so creating these items,
 * directly or as children of other components, yields the typed classes.
 */
using FairyGUI;

namespace FGUI.LG_live
{
	/// <summary>
	/// Binder for FairyGUI package "LG_live".
	/// </summary>
	public class LG_liveBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(com_live.URL, typeof(com_live));
			UIObjectFactory.SetPackageItemExtension(item_live.URL, typeof(item_live));
			UIObjectFactory.SetPackageItemExtension(com_liveDetail.URL, typeof(com_liveDetail));
			UIObjectFactory.SetPackageItemExtension(btn_claim.URL, typeof(btn_claim));
			UIObjectFactory.SetPackageItemExtension(btn_unlock_1.URL, typeof(btn_unlock_1));
		}
	}
}

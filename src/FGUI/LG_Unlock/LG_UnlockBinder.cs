/*
 * Registers every LG_Unlock component class against its package item URL, so FairyGUI builds these
 * typed classes and not plain components.
 */
using FairyGUI;

namespace FGUI.LG_Unlock
{
	/// <summary>
	/// Binder for FairyGUI package "LG_Unlock".
	/// </summary>
	public class LG_UnlockBinder
	{
		/// <summary>
		/// Must run before any of these items is created, or the casts in CreateInstance and in
		/// parent ConstructFromXML methods fail.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(com_chatUnlock.URL, typeof(com_chatUnlock));
			UIObjectFactory.SetPackageItemExtension(com_imgMask.URL, typeof(com_imgMask));
			UIObjectFactory.SetPackageItemExtension(com_scAlbumLock.URL, typeof(com_scAlbumLock));
			UIObjectFactory.SetPackageItemExtension(com_LiveUnlock.URL, typeof(com_LiveUnlock));
			UIObjectFactory.SetPackageItemExtension(com_SubUnlock.URL, typeof(com_SubUnlock));
			UIObjectFactory.SetPackageItemExtension(btn_sub.URL, typeof(btn_sub));
			UIObjectFactory.SetPackageItemExtension(com_unlockView.URL, typeof(com_unlockView));
		}
	}
}

/*
 * Registers all nine LG_secretAlbums component classes against their package URLs.
 */
using FairyGUI;

namespace FGUI.LG_secretAlbums
{
	/// <summary>
	/// Binder for FairyGUI package "LG_secretAlbums".
	/// </summary>
	public class LG_secretAlbumsBinder
	{
		/// <summary>
		/// com_pic here is this namespace's class with its own URL, separate from LG_LuckyGift's
		/// com_pic, so each package's binder must run for its own items. Running it before any of
		/// these items is created keeps the casts in CreateInstance and parent ConstructFromXML
		/// from failing.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(com_scAlbums.URL, typeof(com_scAlbums));
			UIObjectFactory.SetPackageItemExtension(item_scalnums.URL, typeof(item_scalnums));
			UIObjectFactory.SetPackageItemExtension(com_scAlbumPreview.URL, typeof(com_scAlbumPreview));
			UIObjectFactory.SetPackageItemExtension(item_scAlbumPreview.URL, typeof(item_scAlbumPreview));
			UIObjectFactory.SetPackageItemExtension(com_secretDetail.URL, typeof(com_secretDetail));
			UIObjectFactory.SetPackageItemExtension(btn_unlock_ad.URL, typeof(btn_unlock_ad));
			UIObjectFactory.SetPackageItemExtension(btn_unlock.URL, typeof(btn_unlock));
			UIObjectFactory.SetPackageItemExtension(com_pic.URL, typeof(com_pic));
			UIObjectFactory.SetPackageItemExtension(com_pic_in.URL, typeof(com_pic_in));
		}
	}
}

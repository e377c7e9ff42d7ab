/*
 * Registers the five LG_albums wrapper classes with FairyGUI. The fully qualified names keep this
 * com_pic apart from LG_End.com_pic, and BindAll must run before item_albums or com_albumsDetail
 * is created.
 */
namespace FGUI.LG_albums
{
	public class LG_albumsBinder
	{
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.LG_albums.com_pic.URL, typeof(FGUI.LG_albums.com_pic));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.LG_albums.com_albums.URL, typeof(FGUI.LG_albums.com_albums));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.LG_albums.item_albums.URL, typeof(FGUI.LG_albums.item_albums));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.LG_albums.com_albumsDetail.URL, typeof(FGUI.LG_albums.com_albumsDetail));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.LG_albums.item_albumsDetails.URL, typeof(FGUI.LG_albums.item_albumsDetails));
		}
	}
}

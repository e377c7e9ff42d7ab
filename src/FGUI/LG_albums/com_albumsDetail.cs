/*
 * Wraps the album detail screen. Child 0 is cast to item_albumsDetails, so that class must be
 * registered first, and child 1 is the close button.
 */
namespace FGUI.LG_albums
{
	public class com_albumsDetail : FairyGUI.GComponent
	{
		public item_albumsDetails com_item;
		public FairyGUI.GButton btn_close;
		public const string URL = "ui://t2afqnutcv0e7";

		public static com_albumsDetail CreateInstance()
		{
			return (com_albumsDetail)FairyGUI.UIPackage.CreateObject("LG_albums", "com_albumsDetail");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.com_item = (item_albumsDetails)this.GetChildAt(0);
			this.btn_close = (FairyGUI.GButton)this.GetChildAt(1);
		}
	}
}

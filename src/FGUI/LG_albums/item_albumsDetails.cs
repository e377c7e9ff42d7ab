/*
 * Wraps the album detail body, with two controllers, a loader component at child 2 and five
 * buttons at consecutive children 13 to 17, each bound when FairyGUI finishes constructing it.
 */
namespace FGUI.LG_albums
{
	public class item_albumsDetails : FairyGUI.GComponent
	{
		public FairyGUI.Controller type;
		public FairyGUI.Controller is_vip;
		public FairyGUI.GComponent com_loader;
		public FairyGUI.GButton btn_pay;
		public FairyGUI.GButton btn_vip;
		public FairyGUI.GButton btn_download;
		public FairyGUI.GButton btn_watch;
		public FairyGUI.GButton btn_download_coin;
		public const string URL = "ui://t2afqnutcv0e9";

		public static item_albumsDetails CreateInstance()
		{
			return (item_albumsDetails)FairyGUI.UIPackage.CreateObject("LG_albums", "item_albumsDetails");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.type = this.GetControllerAt(0);
			this.is_vip = this.GetControllerAt(1);
			this.com_loader = (FairyGUI.GComponent)this.GetChildAt(2);
			// A child added anywhere before index 13 shifts all five button bindings at once, so
			// update them together.
			this.btn_pay = (FairyGUI.GButton)this.GetChildAt(13);
			this.btn_vip = (FairyGUI.GButton)this.GetChildAt(14);
			this.btn_download = (FairyGUI.GButton)this.GetChildAt(15);
			this.btn_watch = (FairyGUI.GButton)this.GetChildAt(16);
			this.btn_download_coin = (FairyGUI.GButton)this.GetChildAt(17);
		}
	}
}

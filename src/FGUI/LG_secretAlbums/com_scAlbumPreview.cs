/*
 * Component wrapper binding three controllers and seven children by index after base construction.
 * The child at index 7 is typed btn_unlock_ad, so LG_secretAlbumsBinder must have registered that
 * class first.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_secretAlbums
{
	public class com_scAlbumPreview : GComponent
	{
		public Controller pay_type;
		public Controller vip;
		public Controller has_vip;
		public GList list;
		public GButton btn_close;
		public GTextField old_price;
		public GButton btn_pay;
		public GButton btn_gold;
		public btn_unlock_ad btn_watch;
		public GButton btn_vip;
		public const string URL = "ui://t5s0mx99cv0eb";

		public static com_scAlbumPreview CreateInstance()
		{
			return (com_scAlbumPreview)UIPackage.CreateObject("LG_secretAlbums", "com_scAlbumPreview");
		}

		/// <summary>
		/// Children at indices 0 and 4 are left unbound.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			pay_type = GetControllerAt(0);
			vip = GetControllerAt(1);
			has_vip = GetControllerAt(2);
			list = (GList)GetChildAt(1);
			btn_close = (GButton)GetChildAt(2);
			old_price = (GTextField)GetChildAt(3);
			btn_pay = (GButton)GetChildAt(5);
			btn_gold = (GButton)GetChildAt(6);
			btn_watch = (btn_unlock_ad)GetChildAt(7);
			btn_vip = (GButton)GetChildAt(8);
		}
	}
}

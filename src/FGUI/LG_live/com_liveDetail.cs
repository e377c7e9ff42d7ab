/*
 * Component wrapper for the live detail view. After base construction it binds four controllers
 * and ten children by index. Two of those children are typed btn_claim and btn_unlock_1, so
 * LG_liveBinder must have registered those classes first.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_live
{
	public class com_liveDetail : GComponent
	{
		public Controller state;
		public Controller can_speed;
		public Controller is_vip;
		public Controller SubscribeUnlock;
		public GProgressBar progress_live;
		public GButton btn_close;
		public GComponent com_loader;
		public GComponent img_cover;
		public GImage img_mask;
		public btn_claim btn_download;
		public btn_unlock_1 btn_download_coin;
		public GButton btn_pay;
		public GButton btn_watchad;
		public GButton btn_vip_unlock;
		public const string URL = "ui://ttzukgl9cv0e7";

		public static com_liveDetail CreateInstance()
		{
			return (com_liveDetail)UIPackage.CreateObject("LG_live", "com_liveDetail");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers and children use separate index sequences, so controller 0 and child 0
			// here are different objects.
			state = GetControllerAt(0);
			can_speed = GetControllerAt(1);
			is_vip = GetControllerAt(2);
			SubscribeUnlock = GetControllerAt(3);
			progress_live = (GProgressBar)GetChildAt(0);
			btn_close = (GButton)GetChildAt(2);
			// com_loader and img_cover are typed only as GComponent, so no extension class has to
			// be registered for them.
			com_loader = (GComponent)GetChildAt(4);
			img_cover = (GComponent)GetChildAt(5);
			img_mask = (GImage)GetChildAt(6);
			btn_download = (btn_claim)GetChildAt(7);
			btn_download_coin = (btn_unlock_1)GetChildAt(8);
			btn_pay = (GButton)GetChildAt(11);
			btn_watchad = (GButton)GetChildAt(12);
			btn_vip_unlock = (GButton)GetChildAt(13);
		}
	}
}

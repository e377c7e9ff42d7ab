/*
 * Typed view over the LG_LuckyGift com_lucky component. CreateInstance builds it from the loaded
 * package. ConstructFromXML first lets the base class build the display list and controllers, then
 * caches three controllers and a set of children into public fields for calling code to drive.
 * Children are looked up by position, so each index must match the editor's child order, and
 * positions not listed stay unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_LuckyGift
{
	public class com_lucky : GComponent
	{
		public Controller type;
		public Controller pay_type;
		public Controller gift_switch;
		public com_pic lucky_pic;
		public GTextField tips1;
		public GTextField text_goldnum;
		public GTextField text_refreshnum;
		public GTextField text_outnum;
		public GTextField text_backnum1;
		public GButton btn_buypack;
		public GButton btn_luck_close;
		public GGroup lucky;
		public GButton btn_close;
		public com_pic no_ad_pic;
		public GTextField text_goldnum2;
		public GTextField text_time;
		public GButton btn_buyremovead;
		public GButton btn_buyremovead1;
		public GTextField tips2;
		public GGroup ad_panel;
		public GTextField ads;
		public GButton btn_max_pack;
		public GButton btn_go_ad;
		public GButton btn_go_lucky;
		public GButton btn_max_remove;
		public GButton gold;
		public const string URL = "ui://8f5ysgjwksdz0";

		public static com_lucky CreateInstance()
		{
			// The cast only succeeds if LG_LuckyGiftBinder.BindAll has registered com_lucky for
			// URL before this call; otherwise the package builds a plain component and the cast
			// throws.
			return (com_lucky)UIPackage.CreateObject("LG_LuckyGift", "com_lucky");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			type = GetControllerAt(0);
			pay_type = GetControllerAt(1);
			gift_switch = GetControllerAt(2);
			// A wrong index or an unregistered com_pic makes this cast throw InvalidCastException.
			lucky_pic = (com_pic)GetChildAt(7);
			tips1 = (GTextField)GetChildAt(9);
			text_goldnum = (GTextField)GetChildAt(10);
			text_refreshnum = (GTextField)GetChildAt(11);
			text_outnum = (GTextField)GetChildAt(12);
			text_backnum1 = (GTextField)GetChildAt(13);
			btn_buypack = (GButton)GetChildAt(18);
			btn_luck_close = (GButton)GetChildAt(19);
			lucky = (GGroup)GetChildAt(20);
			btn_close = (GButton)GetChildAt(23);
			no_ad_pic = (com_pic)GetChildAt(26);
			text_goldnum2 = (GTextField)GetChildAt(27);
			text_time = (GTextField)GetChildAt(28);
			btn_buyremovead = (GButton)GetChildAt(29);
			btn_buyremovead1 = (GButton)GetChildAt(30);
			tips2 = (GTextField)GetChildAt(31);
			ad_panel = (GGroup)GetChildAt(34);
			ads = (GTextField)GetChildAt(35);
			btn_max_pack = (GButton)GetChildAt(36);
			btn_go_ad = (GButton)GetChildAt(37);
			btn_go_lucky = (GButton)GetChildAt(38);
			btn_max_remove = (GButton)GetChildAt(39);
			gold = (GButton)GetChildAt(40);
		}
	}
}

/*
 * Wraps the LG_Vip btn_vipType button: its first controller and five display children are bound by
 * position once the base class has built them from the package XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Vip
{
	public class btn_vipType : GButton
	{
		public Controller Type;
		public GImage img_select;
		public GTextField text_days;
		public GTextField text_price;
		public GTextField text_price_old;
		public GTextField text_days_2;

		public const string URL = "ui://thnrr08jcv0e4";

		public static btn_vipType CreateInstance()
		{
			return (btn_vipType)UIPackage.CreateObject("LG_Vip", "btn_vipType");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			Type = GetControllerAt(0);
			img_select = (GImage)GetChildAt(0);
			// Indices 1 to 3 are children left unbound; keep them in place or the later indices
			// shift.
			text_days = (GTextField)GetChildAt(4);
			text_price = (GTextField)GetChildAt(5);
			text_price_old = (GTextField)GetChildAt(6);
			text_days_2 = (GTextField)GetChildAt(7);
		}
	}
}

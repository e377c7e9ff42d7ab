/*
 * List item wrapper binding the have controller plus a title text field, an image and a loader at
 * child indices 1, 3 and 4; CreateInstance needs LG_VipBinder to have registered it.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Vip
{
	public class item_viplist : GComponent
	{
		public Controller have;
		public GTextField title;
		public GImage img_check;
		public GLoader icon_loader;
		public const string URL = "ui://thnrr08jcv0e2";

		public static item_viplist CreateInstance()
		{
			return (item_viplist)UIPackage.CreateObject("LG_Vip", "item_viplist");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			have = GetControllerAt(0);
			title = (GTextField)GetChildAt(1);
			img_check = (GImage)GetChildAt(3);
			icon_loader = (GLoader)GetChildAt(4);
		}
	}
}

/*
 * List item wrapper binding the state and vip controllers plus four children: two components, an
 * image and the group at child index 8. Indices 3 to 7 stay unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_live
{
	public class item_live : GComponent
	{
		public Controller state;
		public Controller vip;
		public GComponent com_loader;
		public GComponent img_cover;
		public GImage img_mask;
		public GGroup node_vip;
		public const string URL = "ui://ttzukgl9cv0e3";

		public static item_live CreateInstance()
		{
			return (item_live)UIPackage.CreateObject("LG_live", "item_live");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			state = GetControllerAt(0);
			vip = GetControllerAt(1);
			com_loader = (GComponent)GetChildAt(0);
			img_cover = (GComponent)GetChildAt(1);
			img_mask = (GImage)GetChildAt(2);
			node_vip = (GGroup)GetChildAt(8);
		}
	}
}

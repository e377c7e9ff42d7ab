/*
 * Component wrapper binding a list at child index 2 and a close button at index 3 after the base
 * class builds the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_live
{
	public class com_live : GComponent
	{
		public GList list_;
		public GButton btn_close;
		public const string URL = "ui://ttzukgl9cv0e0";

		public static com_live CreateInstance()
		{
			return (com_live)UIPackage.CreateObject("LG_live", "com_live");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			list_ = (GList)GetChildAt(2);
			btn_close = (GButton)GetChildAt(3);
		}
	}
}

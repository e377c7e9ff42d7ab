/*
 * Component wrapper that binds a gold button, a group, the sc_list list and a close button at
 * child indices 2 to 5, once base construction has built them.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_secretAlbums
{
	public class com_scAlbums : GComponent
	{
		public GButton btn_gold;
		public GGroup group_;
		public GList sc_list;
		public GButton btn_close;
		public const string URL = "ui://t5s0mx99cv0e6";

		public static com_scAlbums CreateInstance()
		{
			return (com_scAlbums)UIPackage.CreateObject("LG_secretAlbums", "com_scAlbums");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			btn_gold = (GButton)GetChildAt(2);
			group_ = (GGroup)GetChildAt(3);
			sc_list = (GList)GetChildAt(4);
			btn_close = (GButton)GetChildAt(5);
		}
	}
}

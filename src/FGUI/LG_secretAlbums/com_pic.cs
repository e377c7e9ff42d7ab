/*
 * Wrapper binding the loader at child index 1 as picture; item_scalnums holds one as its com_pic
 * child.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_secretAlbums
{
	public class com_pic : GComponent
	{
		public GLoader picture;
		public const string URL = "ui://t5s0mx99q9py17";

		public static com_pic CreateInstance()
		{
			return (com_pic)UIPackage.CreateObject("LG_secretAlbums", "com_pic");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			picture = (GLoader)GetChildAt(1);
		}
	}
}

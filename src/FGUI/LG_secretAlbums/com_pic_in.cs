/*
 * Wrapper binding the loader at child index 1 as picture; item_scAlbumPreview holds one as its
 * com_pic_in child.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_secretAlbums
{
	public class com_pic_in : GComponent
	{
		public GLoader picture;
		public const string URL = "ui://t5s0mx99q9py1a";

		public static com_pic_in CreateInstance()
		{
			return (com_pic_in)UIPackage.CreateObject("LG_secretAlbums", "com_pic_in");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			picture = (GLoader)GetChildAt(1);
		}
	}
}

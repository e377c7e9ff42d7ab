/*
 * Button wrapper binding two controllers and the text fields at child indices 1, 3 and 4 after
 * base construction; com_scAlbumPreview uses one as btn_watch.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_secretAlbums
{
	public class btn_unlock_ad : GButton
	{
		public Controller can_buy;
		public Controller CD;
		public GTextField ads;
		public GTextField text_rec;
		public GTextField watch_cd;
		public const string URL = "ui://t5s0mx99pjnn21";

		public static btn_unlock_ad CreateInstance()
		{
			return (btn_unlock_ad)UIPackage.CreateObject("LG_secretAlbums", "btn_unlock_ad");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			can_buy = GetControllerAt(0);
			CD = GetControllerAt(1);
			ads = (GTextField)GetChildAt(1);
			text_rec = (GTextField)GetChildAt(3);
			watch_cd = (GTextField)GetChildAt(4);
		}
	}
}

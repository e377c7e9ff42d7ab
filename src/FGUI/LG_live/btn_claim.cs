/*
 * Button wrapper binding controller 0 as have_vip and the image at child index 1 as ad_icon;
 * com_liveDetail holds one as btn_download.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_live
{
	public class btn_claim : GButton
	{
		public Controller have_vip;
		public GImage ad_icon;
		public const string URL = "ui://ttzukgl9lk0x1d";

		public static btn_claim CreateInstance()
		{
			return (btn_claim)UIPackage.CreateObject("LG_live", "btn_claim");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			have_vip = GetControllerAt(0);
			ad_icon = (GImage)GetChildAt(1);
		}
	}
}

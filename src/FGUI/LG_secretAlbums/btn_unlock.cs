/*
 * Button wrapper that binds only controller 0 as pay_type; item_scalnums holds one of these as its
 * btn_unlock child.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_secretAlbums
{
	public class btn_unlock : GButton
	{
		public Controller pay_type;
		public const string URL = "ui://t5s0mx99q9py16";

		public static btn_unlock CreateInstance()
		{
			return (btn_unlock)UIPackage.CreateObject("LG_secretAlbums", "btn_unlock");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			pay_type = GetControllerAt(0);
		}
	}
}

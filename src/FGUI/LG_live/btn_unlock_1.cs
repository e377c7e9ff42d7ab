/*
 * Button wrapper that binds only controller 0 as down_load; com_liveDetail places one as
 * btn_download_coin.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_live
{
	public class btn_unlock_1 : GButton
	{
		public Controller down_load;
		public const string URL = "ui://ttzukgl9lk0x1i";

		public static btn_unlock_1 CreateInstance()
		{
			return (btn_unlock_1)UIPackage.CreateObject("LG_live", "btn_unlock_1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			down_load = GetControllerAt(0);
		}
	}
}

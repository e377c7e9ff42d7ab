/*
 * Binds the LG_Vip btn_subscirbe button to a typed class and exposes its first controller as
 * is_buy once the base build is done.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Vip
{
	public class btn_subscirbe : GButton
	{
		public Controller is_buy;

		public const string URL = "ui://thnrr08jcv0e6";

		public static btn_subscirbe CreateInstance()
		{
			return (btn_subscirbe)UIPackage.CreateObject("LG_Vip", "btn_subscirbe");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			is_buy = GetControllerAt(0);
		}
	}
}

/*
 * Wraps the LG_End unlock button and caches its first controller; item_unlockLevel holds one of
 * these at child index 2.
 */
namespace FGUI.LG_End
{
	public class btn_unlock : FairyGUI.GButton
	{
		public FairyGUI.Controller pay_type;
		public const string URL = "ui://tiispqmpmhxp1j";

		public static btn_unlock CreateInstance()
		{
			return (btn_unlock)FairyGUI.UIPackage.CreateObject("LG_End", "btn_unlock");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.pay_type = this.GetControllerAt(0);
		}
	}
}

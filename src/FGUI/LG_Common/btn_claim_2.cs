/*
 * Wraps a LG_Common claim button that exposes only its first controller, read once FairyGUI has
 * constructed the button.
 */
namespace FGUI.LG_Common
{
	public class btn_claim_2 : FairyGUI.GButton
	{
		public FairyGUI.Controller have_vip;
		public const string URL = "ui://c9mmg3dxp4po1b";

		public static btn_claim_2 CreateInstance()
		{
			return (btn_claim_2)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_claim_2");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.have_vip = this.GetControllerAt(0);
		}
	}
}

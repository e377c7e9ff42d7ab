/*
 * Wraps a LG_AIchat button with two controllers and two text fields, each fetched by its editor
 * order when FairyGUI finishes constructing the button.
 */
namespace FGUI.LG_AIchat
{
	public class btn_watchAd : FairyGUI.GButton
	{
		public FairyGUI.Controller buy_state;
		public FairyGUI.Controller can_buy;
		public FairyGUI.GTextField btn_text;
		public FairyGUI.GTextField watch;
		public const string URL = "ui://tksc66j210evn2o";

		public static btn_watchAd CreateInstance()
		{
			return (btn_watchAd)FairyGUI.UIPackage.CreateObject("LG_AIchat", "btn_watchAd");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.buy_state = this.GetControllerAt(0);
			this.can_buy = this.GetControllerAt(1);
			// Children 2 and 3 must both be text fields, or these casts throw.
			this.btn_text = (FairyGUI.GTextField)this.GetChildAt(2);
			this.watch = (FairyGUI.GTextField)this.GetChildAt(3);
		}
	}
}

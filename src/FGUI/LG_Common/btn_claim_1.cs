/*
 * Wraps another LG_Common claim button with two controllers, an image and a text field, each
 * fetched by its editor position when FairyGUI finishes constructing it.
 */
namespace FGUI.LG_Common
{
	public class btn_claim_1 : FairyGUI.GButton
	{
		public FairyGUI.Controller state;
		public FairyGUI.Controller have_vip;
		public FairyGUI.GImage ad_icon;
		public FairyGUI.GTextField text_time;
		public const string URL = "ui://c9mmg3dxp4po1a";

		public static btn_claim_1 CreateInstance()
		{
			return (btn_claim_1)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_claim_1");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.state = this.GetControllerAt(0);
			this.have_vip = this.GetControllerAt(1);
			this.ad_icon = (FairyGUI.GImage)this.GetChildAt(1);
			// Child 2 is not bound, and index 3 must hold the text field.
			this.text_time = (FairyGUI.GTextField)this.GetChildAt(3);
		}
	}
}

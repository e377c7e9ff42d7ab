/*
 * Wraps a LG_Common claim button with one controller, an image at child 1 and a text field at
 * child 3, all bound by position once it is constructed.
 */
namespace FGUI.LG_Common
{
	public class btn_claim_4 : FairyGUI.GButton
	{
		public FairyGUI.Controller state;
		public FairyGUI.GImage ad_icon;
		public FairyGUI.GTextField text_time;
		public const string URL = "ui://c9mmg3dxmhxped2";

		public static btn_claim_4 CreateInstance()
		{
			return (btn_claim_4)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_claim_4");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.state = this.GetControllerAt(0);
			this.ad_icon = (FairyGUI.GImage)this.GetChildAt(1);
			this.text_time = (FairyGUI.GTextField)this.GetChildAt(3);
		}
	}
}

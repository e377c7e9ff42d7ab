/*
 * Wraps the LG_AIchat send button, caching its state controller and the text field at child index
 * 2 when FairyGUI finishes constructing the button.
 */
namespace FGUI.LG_AIchat
{
	public class btn_send : FairyGUI.GButton
	{
		public FairyGUI.Controller state;
		public FairyGUI.GTextField text_remainNum;
		public const string URL = "ui://tksc66j2cv0eh";

		public static btn_send CreateInstance()
		{
			return (btn_send)FairyGUI.UIPackage.CreateObject("LG_AIchat", "btn_send");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.state = this.GetControllerAt(0);
			this.text_remainNum = (FairyGUI.GTextField)this.GetChildAt(2);
		}
	}
}

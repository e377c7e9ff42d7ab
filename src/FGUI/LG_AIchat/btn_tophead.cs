/*
 * Wraps a LG_AIchat button, keeping its first controller and the loader at child index 1 as fields
 * once FairyGUI has constructed it.
 */
namespace FGUI.LG_AIchat
{
	public class btn_tophead : FairyGUI.GButton
	{
		public FairyGUI.Controller type;
		public FairyGUI.GLoader top_head;
		public const string URL = "ui://tksc66j210evn2q";

		public static btn_tophead CreateInstance()
		{
			return (btn_tophead)FairyGUI.UIPackage.CreateObject("LG_AIchat", "btn_tophead");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.type = this.GetControllerAt(0);
			this.top_head = (FairyGUI.GLoader)this.GetChildAt(1);
		}
	}
}

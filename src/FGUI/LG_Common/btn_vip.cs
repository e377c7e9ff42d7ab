/*
 * Wraps the LG_Common VIP button and keeps the graph at child 0, fetched once FairyGUI has
 * constructed the button.
 */
namespace FGUI.LG_Common
{
	public class btn_vip : FairyGUI.GButton
	{
		public FairyGUI.GGraph anim;
		public const string URL = "ui://c9mmg3dxpjnncg";

		public static btn_vip CreateInstance()
		{
			return (btn_vip)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_vip");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.anim = (FairyGUI.GGraph)this.GetChildAt(0);
		}
	}
}

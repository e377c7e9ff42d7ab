/*
 * Wraps the LG_Common albums button, caching the graph at child 0 and the first transition once
 * FairyGUI has constructed the button.
 */
namespace FGUI.LG_Common
{
	public class btn_albums : FairyGUI.GButton
	{
		public FairyGUI.GGraph anim;
		public FairyGUI.Transition t0;
		public const string URL = "ui://c9mmg3dxccp2cc";

		public static btn_albums CreateInstance()
		{
			return (btn_albums)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_albums");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.anim = (FairyGUI.GGraph)this.GetChildAt(0);
			this.t0 = this.GetTransitionAt(0);
		}
	}
}

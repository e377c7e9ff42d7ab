/*
 * Wraps the LG_Common live button, keeping the graph at child 0 and the first transition once
 * FairyGUI has constructed it.
 */
namespace FGUI.LG_Common
{
	public class btn_live : FairyGUI.GButton
	{
		public FairyGUI.GGraph anim;
		public FairyGUI.Transition t0;
		public const string URL = "ui://c9mmg3dxpjnncf";

		public static btn_live CreateInstance()
		{
			return (btn_live)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_live");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.anim = (FairyGUI.GGraph)this.GetChildAt(0);
			this.t0 = this.GetTransitionAt(0);
		}
	}
}

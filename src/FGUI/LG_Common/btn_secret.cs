/*
 * Wraps a LG_Common button and caches the graph at child index 0 when FairyGUI finishes
 * constructing the button.
 */
namespace FGUI.LG_Common
{
	public class btn_secret : FairyGUI.GButton
	{
		public FairyGUI.GGraph anim;
		public const string URL = "ui://c9mmg3dxpjnnce";

		public static btn_secret CreateInstance()
		{
			return (btn_secret)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_secret");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.anim = (FairyGUI.GGraph)this.GetChildAt(0);
		}
	}
}

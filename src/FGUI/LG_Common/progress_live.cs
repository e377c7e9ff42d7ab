/*
 * Wraps a second LG_Common progress bar shaped like progress_end, caching controller 0 when
 * FairyGUI finishes constructing it.
 */
namespace FGUI.LG_Common
{
	public class progress_live : FairyGUI.GProgressBar
	{
		public FairyGUI.Controller c1;
		public const string URL = "ui://c9mmg3dxcv0e8";

		public static progress_live CreateInstance()
		{
			return (progress_live)FairyGUI.UIPackage.CreateObject("LG_Common", "progress_live");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.c1 = this.GetControllerAt(0);
		}
	}
}

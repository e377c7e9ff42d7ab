/*
 * Wraps a LG_Common progress bar, a GProgressBar rather than a GButton, and caches its first
 * controller once it is constructed.
 */
namespace FGUI.LG_Common
{
	public class progress_end : FairyGUI.GProgressBar
	{
		public FairyGUI.Controller c1;
		public const string URL = "ui://c9mmg3dxazyrcw";

		public static progress_end CreateInstance()
		{
			return (progress_end)FairyGUI.UIPackage.CreateObject("LG_Common", "progress_end");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.c1 = this.GetControllerAt(0);
		}
	}
}

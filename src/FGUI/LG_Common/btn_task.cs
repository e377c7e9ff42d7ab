/*
 * Wraps the LG_Common task button and caches the image at child index 2 once FairyGUI has
 * constructed it.
 */
namespace FGUI.LG_Common
{
	public class btn_task : FairyGUI.GButton
	{
		public FairyGUI.GImage red;
		public const string URL = "ui://c9mmg3dxpjnnci";

		public static btn_task CreateInstance()
		{
			return (btn_task)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_task");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.red = (FairyGUI.GImage)this.GetChildAt(2);
		}
	}
}

/*
 * Wraps a LG_Common unlock button and caches its first controller, looked up when FairyGUI
 * finishes constructing the button.
 */
namespace FGUI.LG_Common
{
	public class btn_unlock_1 : FairyGUI.GButton
	{
		public FairyGUI.Controller down_load;
		public const string URL = "ui://c9mmg3dxcy61ecy";

		public static btn_unlock_1 CreateInstance()
		{
			return (btn_unlock_1)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_unlock_1");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.down_load = this.GetControllerAt(0);
		}
	}
}

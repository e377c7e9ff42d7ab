/*
 * Wraps a LG_AIchat button so that its two controllers and one image child are typed fields,
 * looked up by position when FairyGUI finishes constructing it.
 */
namespace FGUI.LG_AIchat
{
	public class btn_chooseItem : FairyGUI.GButton
	{
		public FairyGUI.Controller state;
		public FairyGUI.Controller index;
		public FairyGUI.GImage red;
		public const string URL = "ui://tksc66j2cv0e7";

		public static btn_chooseItem CreateInstance()
		{
			return (btn_chooseItem)FairyGUI.UIPackage.CreateObject("LG_AIchat", "btn_chooseItem");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.state = this.GetControllerAt(0);
			this.index = this.GetControllerAt(1);
			// Index 10 follows the editor layout, and reordering the children makes this cast
			// throw.
			this.red = (FairyGUI.GImage)this.GetChildAt(10);
		}
	}
}

/*
 * Wraps the LG_End unlock dialog, binding two controllers, a loader component and four buttons by
 * their editor positions once FairyGUI has constructed it.
 */
namespace FGUI.LG_End
{
	public class com_unlockLevel : FairyGUI.GComponent
	{
		public FairyGUI.Controller type;
		public FairyGUI.Controller is_vip;
		public FairyGUI.GComponent com_loader;
		public FairyGUI.GButton btn_close;
		public FairyGUI.GButton btn_watch;
		public FairyGUI.GButton btn_pay;
		public FairyGUI.GButton btn_vip;
		public const string URL = "ui://tiispqmpp4po18";

		public static com_unlockLevel CreateInstance()
		{
			return (com_unlockLevel)FairyGUI.UIPackage.CreateObject("LG_End", "com_unlockLevel");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.type = this.GetControllerAt(0);
			this.is_vip = this.GetControllerAt(1);
			// These casts use base FairyGUI types, so a registered subclass at these indices still
			// passes.
			this.com_loader = (FairyGUI.GComponent)this.GetChildAt(1);
			this.btn_close = (FairyGUI.GButton)this.GetChildAt(2);
			// Children 3 to 5 and 8 are not bound.
			this.btn_watch = (FairyGUI.GButton)this.GetChildAt(6);
			this.btn_pay = (FairyGUI.GButton)this.GetChildAt(7);
			this.btn_vip = (FairyGUI.GButton)this.GetChildAt(9);
		}
	}
}

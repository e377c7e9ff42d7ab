/*
 * Wraps one entry of the unlock panel, binding controller 0 and its first three children: a
 * com_pic, a plain button and a btn_unlock.
 */
namespace FGUI.LG_End
{
	public class item_unlockLevel : FairyGUI.GComponent
	{
		public FairyGUI.Controller type;
		public com_pic com_pic;
		public FairyGUI.GButton btn_skip;
		public btn_unlock btn_unlock;
		public const string URL = "ui://tiispqmpmhxp1g";

		public static item_unlockLevel CreateInstance()
		{
			return (item_unlockLevel)FairyGUI.UIPackage.CreateObject("LG_End", "item_unlockLevel");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.type = this.GetControllerAt(0);
			// This cast and the btn_unlock cast below need LG_EndBinder.BindAll to have registered
			// those classes first.
			this.com_pic = (com_pic)this.GetChildAt(0);
			this.btn_skip = (FairyGUI.GButton)this.GetChildAt(1);
			this.btn_unlock = (btn_unlock)this.GetChildAt(2);
		}
	}
}

/*
 * Wraps the newer LG_End unlock panel, binding a close button and five item_unlockLevel entries at
 * children 1 to 6 when FairyGUI finishes constructing it.
 */
namespace FGUI.LG_End
{
	public class com_unlockLevelNew : FairyGUI.GComponent
	{
		public FairyGUI.GButton btn_close;
		public item_unlockLevel item_0;
		public item_unlockLevel item_0_re;
		public item_unlockLevel item_1;
		public item_unlockLevel item_2;
		public item_unlockLevel item_3;
		public const string URL = "ui://tiispqmpmhxp1c";

		public static com_unlockLevelNew CreateInstance()
		{
			return (com_unlockLevelNew)FairyGUI.UIPackage.CreateObject("LG_End", "com_unlockLevelNew");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.btn_close = (FairyGUI.GButton)this.GetChildAt(1);
			// item_0 and item_0_re are consecutive children 2 and 3, so each later item sits one
			// index above its suffix plus one: for example item_3 is child 6.
			this.item_0 = (item_unlockLevel)this.GetChildAt(2);
			this.item_0_re = (item_unlockLevel)this.GetChildAt(3);
			this.item_1 = (item_unlockLevel)this.GetChildAt(4);
			this.item_2 = (item_unlockLevel)this.GetChildAt(5);
			this.item_3 = (item_unlockLevel)this.GetChildAt(6);
		}
	}
}

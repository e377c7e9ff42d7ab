/*
 * Wraps one album list entry, binding two controllers, a com_pic at child 1 and a text field at
 * child 8 by editor position.
 */
namespace FGUI.LG_albums
{
	public class item_albums : FairyGUI.GComponent
	{
		public FairyGUI.Controller isUnlock;
		public FairyGUI.Controller type_;
		public com_pic com_loader;
		public FairyGUI.GTextField text_num;
		public const string URL = "ui://t2afqnutcv0e2";

		public static item_albums CreateInstance()
		{
			return (item_albums)FairyGUI.UIPackage.CreateObject("LG_albums", "item_albums");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.isUnlock = this.GetControllerAt(0);
			this.type_ = this.GetControllerAt(1);
			// This resolves to this namespace's com_pic, not to LG_End.com_pic.
			this.com_loader = (com_pic)this.GetChildAt(1);
			this.text_num = (FairyGUI.GTextField)this.GetChildAt(8);
		}
	}
}

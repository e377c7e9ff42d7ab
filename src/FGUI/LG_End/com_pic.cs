/*
 * Wraps the LG_End picture component and caches the loader at child 1; item_unlockLevel holds one
 * of these at child index 0.
 */
namespace FGUI.LG_End
{
	public class com_pic : FairyGUI.GComponent
	{
		public FairyGUI.GLoader picture;
		public const string URL = "ui://tiispqmpmhxp1h";

		public static com_pic CreateInstance()
		{
			return (com_pic)FairyGUI.UIPackage.CreateObject("LG_End", "com_pic");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.picture = (FairyGUI.GLoader)this.GetChildAt(1);
		}
	}
}

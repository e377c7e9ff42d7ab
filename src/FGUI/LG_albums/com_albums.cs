/*
 * Wraps the albums screen, caching the list at child index 2 and the close button at index 3 once
 * FairyGUI has constructed the screen.
 */
namespace FGUI.LG_albums
{
	public class com_albums : FairyGUI.GComponent
	{
		public FairyGUI.GList list_albums;
		public FairyGUI.GButton btn_close1;
		public const string URL = "ui://t2afqnutcv0e1";

		public static com_albums CreateInstance()
		{
			return (com_albums)FairyGUI.UIPackage.CreateObject("LG_albums", "com_albums");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.list_albums = (FairyGUI.GList)this.GetChildAt(2);
			this.btn_close1 = (FairyGUI.GButton)this.GetChildAt(3);
		}
	}
}

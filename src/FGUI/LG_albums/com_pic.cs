/*
 * Wraps the LG_albums picture component and keeps the loader at child index 1; item_albums holds
 * one of these as com_loader.
 */
namespace FGUI.LG_albums
{
	public class com_pic : FairyGUI.GComponent
	{
		public FairyGUI.GLoader loader;
		public const string URL = "ui://t2afqnutcmho12";

		public static com_pic CreateInstance()
		{
			return (com_pic)FairyGUI.UIPackage.CreateObject("LG_albums", "com_pic");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.loader = (FairyGUI.GLoader)this.GetChildAt(1);
		}
	}
}

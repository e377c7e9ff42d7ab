/*
 * Wraps a LG_Common claim button, caching its first controller and the image at child index 1;
 * LG_End's com_newend holds one as btn_download.
 */
namespace FGUI.LG_Common
{
	public class btn_claim : FairyGUI.GButton
	{
		public FairyGUI.Controller have_vip;
		public FairyGUI.GImage ad_icon;
		public const string URL = "ui://c9mmg3dxp4po17";

		public static btn_claim CreateInstance()
		{
			return (btn_claim)FairyGUI.UIPackage.CreateObject("LG_Common", "btn_claim");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.have_vip = this.GetControllerAt(0);
			this.ad_icon = (FairyGUI.GImage)this.GetChildAt(1);
		}
	}
}

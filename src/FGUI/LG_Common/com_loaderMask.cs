/*
 * Wraps a LG_Common plain component rather than a button and caches the loader at child index 1
 * once it is constructed; com_loaderMask_circlle has the same shape.
 */
namespace FGUI.LG_Common
{
	public class com_loaderMask : FairyGUI.GComponent
	{
		public FairyGUI.GLoader loader;
		public const string URL = "ui://c9mmg3dxccp2c6";

		public static com_loaderMask CreateInstance()
		{
			return (com_loaderMask)FairyGUI.UIPackage.CreateObject("LG_Common", "com_loaderMask");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.loader = (FairyGUI.GLoader)this.GetChildAt(1);
		}
	}
}

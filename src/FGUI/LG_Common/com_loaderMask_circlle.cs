/*
 * Wraps a second LG_Common component shaped like com_loaderMask, with a loader at child index 1
 * that is bound when FairyGUI finishes constructing it.
 */
namespace FGUI.LG_Common
{
	public class com_loaderMask_circlle : FairyGUI.GComponent
	{
		public FairyGUI.GLoader loader;
		public const string URL = "ui://c9mmg3dxccp2c8";

		public static com_loaderMask_circlle CreateInstance()
		{
			return (com_loaderMask_circlle)FairyGUI.UIPackage.CreateObject("LG_Common", "com_loaderMask_circlle");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.loader = (FairyGUI.GLoader)this.GetChildAt(1);
		}
	}
}

/*
 * Registers the seventeen LG_Common wrapper classes with FairyGUI, mapping each package item URL
 * to the class its factory should instantiate. BindAll has to run before any of these items is
 * created, whether directly or as a child of another component. CreateInstance and the
 * ConstructFromXML casts, such as wheel to wheel_ and wheel_ to item_wheel, only succeed when the
 * factory built the registered subclass. The order of the calls below does not matter, because
 * every call finishes before anything is created.
 */
namespace FGUI.LG_Common
{
	public class LG_CommonBinder
	{
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(progress_end.URL, typeof(FGUI.LG_Common.progress_end));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.LG_Common.com_loaderMask.URL, typeof(FGUI.LG_Common.com_loaderMask));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(com_loaderMask_circlle.URL, typeof(FGUI.LG_Common.com_loaderMask_circlle));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(btn_albums.URL, typeof(FGUI.LG_Common.btn_albums));
			// The literal is the same URL as progress_live.URL, so a change to that constant does
			// not reach this line.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://c9mmg3dxcv0e8", typeof(FGUI.LG_Common.progress_live));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(btn_unlock_1.URL, typeof(FGUI.LG_Common.btn_unlock_1));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.LG_Common.btn_claim_4.URL, typeof(FGUI.LG_Common.btn_claim_4));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.LG_Common.btn_claim.URL, typeof(FGUI.LG_Common.btn_claim));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(btn_claim_1.URL, typeof(FGUI.LG_Common.btn_claim_1));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(btn_claim_2.URL, typeof(FGUI.LG_Common.btn_claim_2));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(btn_secret.URL, typeof(FGUI.LG_Common.btn_secret));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(btn_live.URL, typeof(FGUI.LG_Common.btn_live));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(btn_vip.URL, typeof(FGUI.LG_Common.btn_vip));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(btn_task.URL, typeof(FGUI.LG_Common.btn_task));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FGUI.LG_Common.wheel.URL, typeof(FGUI.LG_Common.wheel));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(item_wheel.URL, typeof(FGUI.LG_Common.item_wheel));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(wheel_.URL, typeof(FGUI.LG_Common.wheel_));
		}
	}
}

/*
 * Registers the four LG_Vip component classes against their package URLs; two entries pass literal
 * URL strings in place of a class URL constant.
 */
using FairyGUI;

namespace FGUI.LG_Vip
{
	/// <summary>
	/// Binder for FairyGUI package "LG_Vip".
	/// </summary>
	public class LG_VipBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(com_vip.URL, typeof(com_vip));
			UIObjectFactory.SetPackageItemExtension(item_viplist.URL, typeof(item_viplist));
			UIObjectFactory.SetPackageItemExtension("ui://thnrr08jcv0e4", typeof(btn_vipType));
			UIObjectFactory.SetPackageItemExtension("ui://thnrr08jcv0e6", typeof(btn_subscirbe));
		}
	}
}

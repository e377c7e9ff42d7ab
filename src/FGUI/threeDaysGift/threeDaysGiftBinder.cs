/*
 * Registers four threeDaysGift classes by their URL constants. btn_close_three has no URL and is
 * not registered. This must run before com_three_days is created.
 */
using FairyGUI;

namespace FGUI.threeDaysGift
{
	public class threeDaysGiftBinder
	{
		/// <summary>
		/// 绑定所有自定义组件
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(btn_watchAd.URL, typeof(btn_watchAd));
			UIObjectFactory.SetPackageItemExtension(com_three_days.URL, typeof(com_three_days));
			UIObjectFactory.SetPackageItemExtension(com_item.URL, typeof(com_item));
			UIObjectFactory.SetPackageItemExtension(item_reward.URL, typeof(item_reward));
		}
	}
}

/*
 * Maps each bkg_reward_new item URL to its class in FairyGUI's factory. It must run before
 * com_reward_mul is built, because that view casts its children to the other four types.
 */
using FairyGUI;

namespace FGUI.bkg_reward_new
{
	public class bkg_reward_newBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(com_reward_mul.URL, typeof(com_reward_mul));
			UIObjectFactory.SetPackageItemExtension(com_reward_coin.URL, typeof(com_reward_coin));
			UIObjectFactory.SetPackageItemExtension(com_reward_undo.URL, typeof(com_reward_undo));
			UIObjectFactory.SetPackageItemExtension(com_reward_moveout.URL, typeof(com_reward_moveout));
			UIObjectFactory.SetPackageItemExtension(com_reward_refresh.URL, typeof(com_reward_refresh));
		}
	}
}

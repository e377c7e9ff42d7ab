using FairyGUI;

namespace FGUI.LG_LuckyGift
{
	/// <summary>
	/// Binder for FairyGUI package "LG_LuckyGift".
	/// </summary>
	public class LG_LuckyGiftBinder
	{
		public static void BindAll()
		{
			// Required before com_lucky creation, since it casts children to com_pic.
			UIObjectFactory.SetPackageItemExtension(com_lucky.URL, typeof(com_lucky));
			UIObjectFactory.SetPackageItemExtension(com_pic.URL, typeof(com_pic));
		}
	}
}

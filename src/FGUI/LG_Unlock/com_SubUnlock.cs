/*
 * Component wrapper that binds two text fields, three btn_sub buttons and a close button by child
 * index after base construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Unlock
{
	public class com_SubUnlock : GComponent
	{
		public GTextField text_unlockAlbum;
		public GTextField text_unlockLive;
		public btn_sub btn_vip0;
		public btn_sub btn_vip1;
		public btn_sub btn_vip2;
		public GButton btn_close;
		public const string URL = "ui://876wwqiki5pmc";

		public static com_SubUnlock CreateInstance()
		{
			return (com_SubUnlock)UIPackage.CreateObject("LG_Unlock", "com_SubUnlock");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			text_unlockAlbum = (GTextField)GetChildAt(2);
			text_unlockLive = (GTextField)GetChildAt(3);
			// These casts need btn_sub registered by LG_UnlockBinder, because the children are
			// created inside base.ConstructFromXML.
			btn_vip0 = (btn_sub)GetChildAt(5);
			btn_vip1 = (btn_sub)GetChildAt(6);
			btn_vip2 = (btn_sub)GetChildAt(7);
			btn_close = (GButton)GetChildAt(8);
		}
	}
}

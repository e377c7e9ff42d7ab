/*
 * Component wrapper binding a close button, a graph and a text field at child indices 1, 2 and 4;
 * indices 0 and 3 stay unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Unlock
{
	public class com_scAlbumLock : GComponent
	{
		public GButton btn_close;
		public GGraph anim;
		public GTextField text_unlock;
		public const string URL = "ui://876wwqiki5pm0";

		public static com_scAlbumLock CreateInstance()
		{
			return (com_scAlbumLock)UIPackage.CreateObject("LG_Unlock", "com_scAlbumLock");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			btn_close = (GButton)GetChildAt(1);
			anim = (GGraph)GetChildAt(2);
			text_unlock = (GTextField)GetChildAt(4);
		}
	}
}

/*
 * Component wrapper that caches a close button at child index 1 and a text field at index 2 once
 * the base class has built its children from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Unlock
{
	public class com_LiveUnlock : GComponent
	{
		public GButton btn_close;
		public GTextField text_unlock;
		public const string URL = "ui://876wwqiki5pmb";

		public static com_LiveUnlock CreateInstance()
		{
			return (com_LiveUnlock)UIPackage.CreateObject("LG_Unlock", "com_LiveUnlock");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			btn_close = (GButton)GetChildAt(1);
			text_unlock = (GTextField)GetChildAt(2);
		}
	}
}

/*
 * Component wrapper that binds controller 0 as type and seven children by index after base
 * construction, leaving positions 0, 3 and 8 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Unlock
{
	public class com_unlockView : GComponent
	{
		public Controller type;
		public GButton btn_close;
		public GTextField title1;
		public GButton btn_subscribe;
		public GTextField text_coin;
		public GButton btn_gold;
		public GTextField text_level;
		public GButton btn_play;
		public const string URL = "ui://876wwqikupj11j";

		public static com_unlockView CreateInstance()
		{
			return (com_unlockView)UIPackage.CreateObject("LG_Unlock", "com_unlockView");
		}

		/// <summary>
		/// The base call must come first: the controllers and children read below exist only after
		/// base.ConstructFromXML has parsed the XML.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			type = GetControllerAt(0);
			btn_close = (GButton)GetChildAt(1);
			title1 = (GTextField)GetChildAt(2);
			btn_subscribe = (GButton)GetChildAt(4);
			text_coin = (GTextField)GetChildAt(5);
			btn_gold = (GButton)GetChildAt(6);
			text_level = (GTextField)GetChildAt(7);
			btn_play = (GButton)GetChildAt(9);
		}
	}
}

/*
 * Button wrapper that, after base construction, binds controller 0 as Type and the text fields at
 * child indices 3 and 4; com_SubUnlock places three of these.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Unlock
{
	public class btn_sub : GButton
	{
		public Controller Type;
		public GTextField text_days;
		public GTextField text_price;
		public const string URL = "ui://876wwqiki5pmd";

		public static btn_sub CreateInstance()
		{
			return (btn_sub)UIPackage.CreateObject("LG_Unlock", "btn_sub");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			Type = GetControllerAt(0);
			text_days = (GTextField)GetChildAt(3);
			text_price = (GTextField)GetChildAt(4);
		}
	}
}

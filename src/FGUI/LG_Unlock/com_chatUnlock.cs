/*
 * Component wrapper caching a close button at child index 4 and three graphs at indices 1, 5 and 6
 * as ani_parent, ani_parent1 and ani_parent2.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Unlock
{
	public class com_chatUnlock : GComponent
	{
		public GGraph ani_parent;
		public GButton btn_close;
		public GGraph ani_parent1;
		public GGraph ani_parent2;
		public const string URL = "ui://876wwqikcv0e0";

		public static com_chatUnlock CreateInstance()
		{
			return (com_chatUnlock)UIPackage.CreateObject("LG_Unlock", "com_chatUnlock");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			ani_parent = (GGraph)GetChildAt(1);
			btn_close = (GButton)GetChildAt(4);
			ani_parent1 = (GGraph)GetChildAt(5);
			ani_parent2 = (GGraph)GetChildAt(6);
		}
	}
}

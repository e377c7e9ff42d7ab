/*
 * Typed button for this package item: after the base XML construction builds its children, it
 * caches the text field at child index 1 as tetx_level.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_End
{
	public class btn_level : GButton
	{
		public GTextField tetx_level;
		public const string URL = "ui://tiispqmpcv0e3";

		public static btn_level CreateInstance()
		{
			return (btn_level)UIPackage.CreateObject("LG_End", "btn_level");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			tetx_level = (GTextField)GetChildAt(1);
		}
	}
}

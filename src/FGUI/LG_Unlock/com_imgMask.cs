/*
 * Component wrapper that binds its graph child at index 1 as anim once the base XML construction
 * has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_Unlock
{
	public class com_imgMask : GComponent
	{
		public GGraph anim;
		public const string URL = "ui://876wwqikd3y01h";

		public static com_imgMask CreateInstance()
		{
			return (com_imgMask)UIPackage.CreateObject("LG_Unlock", "com_imgMask");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			anim = (GGraph)GetChildAt(1);
		}
	}
}

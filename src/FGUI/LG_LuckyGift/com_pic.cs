/*
 * Small wrapper that caches the loader at child index 1 as picture; com_lucky holds two of these,
 * lucky_pic and no_ad_pic.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_LuckyGift
{
	public class com_pic : GComponent
	{
		public GLoader picture;
		public const string URL = "ui://8f5ysgjwksdzk";

		public static com_pic CreateInstance()
		{
			return (com_pic)UIPackage.CreateObject("LG_LuckyGift", "com_pic");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			picture = (GLoader)GetChildAt(1);
		}
	}
}

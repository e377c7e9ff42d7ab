/*
 * Wraps one wheel segment, and wheel_ holds eight of these, so this class must be registered
 * before a wheel_ is built or the wheel_ casts fail.
 */
namespace FGUI.LG_Common
{
	public class item_wheel : FairyGUI.GComponent
	{
		public FairyGUI.Controller type;
		public FairyGUI.GImage img_light;
		public FairyGUI.GTextField text_rate;
		public FairyGUI.Transition show;
		public FairyGUI.Transition hide;
		public const string URL = "ui://c9mmg3dxr8lg4r";

		public static item_wheel CreateInstance()
		{
			return (item_wheel)FairyGUI.UIPackage.CreateObject("LG_Common", "item_wheel");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.type = this.GetControllerAt(0);
			this.img_light = (FairyGUI.GImage)this.GetChildAt(3);
			this.text_rate = (FairyGUI.GTextField)this.GetChildAt(4);
			// Transitions are counted separately from children: 0 and 1 are this component's first
			// two transitions.
			this.show = this.GetTransitionAt(0);
			this.hide = this.GetTransitionAt(1);
		}
	}
}

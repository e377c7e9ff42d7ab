/*
 * Wraps the outer wheel component, whose child 0 is a wheel_; that cast succeeds only if
 * LG_CommonBinder.BindAll registered wheel_ before this component was created.
 */
using FairyGUI;

namespace FGUI.LG_Common
{
	public class wheel : FairyGUI.GComponent
	{
		public FairyGUI.Controller have_vip;
		public LG_Common.wheel_ wheel_;
		public FairyGUI.Transition t0;
		public const string URL = "ui://c9mmg3dxr8lg4q";

		public static wheel CreateInstance()
		{
			return (wheel)FairyGUI.UIPackage.CreateObject("LG_Common", "wheel");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.have_vip = this.GetControllerAt(0);
			this.wheel_ = (LG_Common.wheel_)this.GetChildAt(0);
			this.t0 = this.GetTransitionAt(0);
		}
	}
}

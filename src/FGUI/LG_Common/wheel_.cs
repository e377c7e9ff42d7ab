/*
 * Wraps the inner wheel, binding eight item_wheel children and two transitions by position when
 * FairyGUI finishes constructing it.
 */
namespace FGUI.LG_Common
{
	public class wheel_ : FairyGUI.GComponent
	{
		public item_wheel item_0;
		public item_wheel item_1;
		public item_wheel item_2;
		public item_wheel item_3;
		public item_wheel item_4;
		public item_wheel item_5;
		public item_wheel item_6;
		public item_wheel item_7;
		public FairyGUI.Transition t0;
		public FairyGUI.Transition t1;
		public const string URL = "ui://c9mmg3dxr8lg4t";

		public static wheel_ CreateInstance()
		{
			return (wheel_)FairyGUI.UIPackage.CreateObject("LG_Common", "wheel_");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			// Children 0 and 1 are not bound, and items 0 to 7 sit at consecutive indices 2 to 9,
			// so item_k is child k + 2: for example item_7 is child 9. Inserting a child before
			// them shifts every one of these bindings.
			this.item_0 = (item_wheel)this.GetChildAt(2);
			this.item_1 = (item_wheel)this.GetChildAt(3);
			this.item_2 = (item_wheel)this.GetChildAt(4);
			this.item_3 = (item_wheel)this.GetChildAt(5);
			this.item_4 = (item_wheel)this.GetChildAt(6);
			this.item_5 = (item_wheel)this.GetChildAt(7);
			this.item_6 = (item_wheel)this.GetChildAt(8);
			this.item_7 = (item_wheel)this.GetChildAt(9);
			this.t0 = this.GetTransitionAt(0);
			this.t1 = this.GetTransitionAt(1);
		}
	}
}

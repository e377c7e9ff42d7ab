/*
 * Wraps the LG_End end screen, binding four controllers, twenty-one children and two transitions
 * as typed fields when FairyGUI finishes constructing it. Several children are typed as other
 * packages' wrapper classes: LG_Common.btn_claim, LG_Common.wheel and ZM_Common_01.btn_claim3.
 * Those classes must be registered with FairyGUI before this screen is created, or their casts
 * throw.
 */
namespace FGUI.LG_End
{
	public class com_newend : FairyGUI.GComponent
	{
		public FairyGUI.Controller win_lose;
		public FairyGUI.Controller step;
		public FairyGUI.Controller gift_switch;
		public FairyGUI.Controller is_vip;
		public FairyGUI.GLoader loader_bgimg;
		public FairyGUI.GTextField remain_time;
		public FairyGUI.GTextField tetx_level;
		public FairyGUI.GButton btn_setting;
		public FairyGUI.GGraph congra_parent;
		public FairyGUI.GTextField text_levelType;
		public FairyGUI.GGraph bg_parent;
		public FairyGUI.GGraph congra_parent_2;
		public FairyGUI.GGraph coin_parent;
		public FairyGUI.GTextField text_award;
		public FairyGUI.GButton btn_gold;
		public FairyGUI.GComponent com_loader;
		public LG_Common.btn_claim btn_download;
		public FairyGUI.GButton btn_restart;
		public LG_Common.wheel wheel;
		public FairyGUI.GProgressBar progress_level;
		public ZM_Common_01.btn_claim3 btn_mult;
		public FairyGUI.GButton btn_claim;
		public FairyGUI.GImage logo;
		public FairyGUI.GButton btn_download_coin;
		public FairyGUI.GButton btn_continue;
		public FairyGUI.Transition t0;
		public FairyGUI.Transition t1;
		public const string URL = "ui://tiispqmpcv0e0";

		public static com_newend CreateInstance()
		{
			return (com_newend)FairyGUI.UIPackage.CreateObject("LG_End", "com_newend");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			// Controller indices 0 to 3 follow the order set in the editor and are counted apart
			// from child indices.
			this.win_lose = this.GetControllerAt(0);
			this.step = this.GetControllerAt(1);
			this.gift_switch = this.GetControllerAt(2);
			this.is_vip = this.GetControllerAt(3);
			// Child indices are sparse (1, 5, 7, 8, 13 and so on) because the gaps are children
			// that are not bound here, and any insert or reorder in the layout shifts these
			// numbers.
			this.loader_bgimg = (FairyGUI.GLoader)this.GetChildAt(1);
			this.remain_time = (FairyGUI.GTextField)this.GetChildAt(5);
			this.tetx_level = (FairyGUI.GTextField)this.GetChildAt(7);
			this.btn_setting = (FairyGUI.GButton)this.GetChildAt(8);
			this.congra_parent = (FairyGUI.GGraph)this.GetChildAt(13);
			this.text_levelType = (FairyGUI.GTextField)this.GetChildAt(14);
			this.bg_parent = (FairyGUI.GGraph)this.GetChildAt(15);
			this.congra_parent_2 = (FairyGUI.GGraph)this.GetChildAt(16);
			this.coin_parent = (FairyGUI.GGraph)this.GetChildAt(17);
			this.text_award = (FairyGUI.GTextField)this.GetChildAt(22);
			this.btn_gold = (FairyGUI.GButton)this.GetChildAt(25);
			this.com_loader = (FairyGUI.GComponent)this.GetChildAt(28);
			this.btn_download = (LG_Common.btn_claim)this.GetChildAt(30);
			this.btn_restart = (FairyGUI.GButton)this.GetChildAt(31);
			// Typed as the wheel class, so its own fields (have_vip) are reachable without a cast.
			this.wheel = (LG_Common.wheel)this.GetChildAt(32);
			this.progress_level = (FairyGUI.GProgressBar)this.GetChildAt(33);
			this.btn_mult = (ZM_Common_01.btn_claim3)this.GetChildAt(34);
			this.btn_claim = (FairyGUI.GButton)this.GetChildAt(35);
			this.logo = (FairyGUI.GImage)this.GetChildAt(36);
			this.btn_download_coin = (FairyGUI.GButton)this.GetChildAt(37);
			this.btn_continue = (FairyGUI.GButton)this.GetChildAt(39);
			// t0 and t1 are the first two transitions, counted apart from controllers and
			// children.
			this.t0 = this.GetTransitionAt(0);
			this.t1 = this.GetTransitionAt(1);
		}
	}
}

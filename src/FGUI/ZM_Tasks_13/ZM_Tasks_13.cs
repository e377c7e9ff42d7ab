/*
 * Binds the ZM_Tasks_13 task screen. com_taskView holds a btn_task_tab header, buttons and a
 * GList. com_task_item groups a progress bar, text fields and a btn_claim button. com_task_reward
 * is a separate panel with a wheel component and a transition. The integer constants name
 * controller page indices, and btn_com is a plain class holding only button-state numbers with no
 * UI binding. ZM_Tasks_13Binder.BindAll registers the five component classes and must run before
 * any of them is created.
 */
using FairyGUI;

namespace FGUI.ZM_Tasks_13
{
    public class btn_claim : FairyGUI.GButton
    {public const int State_nor = 0;
		public int _State_nor = 0;
		public const int State_grey = 1;
		public int _State_grey = 1;

        public Controller state;
        public const string URL = "ui://gsmwqt5zp44vh";

        public static btn_claim CreateInstance()
        {
            return (btn_claim)UIPackage.CreateObject("ZM_Tasks_13", "btn_claim");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
        }
    }

    public class btn_com
    {
		/// <summary>
		/// This class derives from no FairyGUI type and is never registered, so these numbers serve
		/// only as named indices 0 to 3 for a button controller's pages.
		/// </summary>
		public int _Button_up = 0;
		public int _Button_down = 1;
		public int _Button_over = 2;
		public int _Button_selectedOver = 3;
		public const int Button_up = 0;
		public const int Button_down = 1;
		public const int Button_over = 2;
		public const int Button_selectedOver = 3;
    }

    public class btn_task_tab : FairyGUI.GComponent
    {public const int Select_pass = 0;
		public int _Select_pass = 0;
		public const int Select_elimina = 1;
		public int _Select_elimina = 1;
		public const int Select_ad = 2;
		public int _Select_ad = 2;

        public Controller select;
        public FairyGUI.GTextField title;
        public FairyGUI.GTextField title1;
        public FairyGUI.GTextField title2;
        public FairyGUI.GButton btn_pass;
        public FairyGUI.GButton btn_elimina;
        public FairyGUI.GButton btn_time;
        public FairyGUI.GImage red_1;
        public FairyGUI.GImage red_2;
        public FairyGUI.GImage red_3;
        public const string URL = "ui://gsmwqt5zp44ve";

        public static btn_task_tab CreateInstance()
        {
            return (btn_task_tab)UIPackage.CreateObject("ZM_Tasks_13", "btn_task_tab");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0, 1 and 3 to 6 are unbound. The three titles, three buttons and three red
            // images sit at 2 and 7 to 14, following the package's display-list order.
            select = GetControllerAt(0);
            title = (FairyGUI.GTextField)GetChildAt(2);
            title1 = (FairyGUI.GTextField)GetChildAt(7);
            title2 = (FairyGUI.GTextField)GetChildAt(8);
            btn_pass = (FairyGUI.GButton)GetChildAt(9);
            btn_elimina = (FairyGUI.GButton)GetChildAt(10);
            btn_time = (FairyGUI.GButton)GetChildAt(11);
            red_1 = (FairyGUI.GImage)GetChildAt(12);
            red_2 = (FairyGUI.GImage)GetChildAt(13);
            red_3 = (FairyGUI.GImage)GetChildAt(14);
        }
    }

    public class com_taskView : FairyGUI.GComponent
    {
        public btn_task_tab com_tab;
        public FairyGUI.GButton gold;
        public FairyGUI.GButton btn_close;
        public FairyGUI.GList list;
        public FairyGUI.GTextField title;
        public const string URL = "ui://gsmwqt5zp44v0";

        public static com_taskView CreateInstance()
        {
            return (com_taskView)UIPackage.CreateObject("ZM_Tasks_13", "com_taskView");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // com_tab is cast to btn_task_tab, so btn_task_tab's URL must be registered before
            // this view is built; otherwise the child is a plain GComponent and the cast throws.
            com_tab = (btn_task_tab)GetChildAt(1);
            gold = (FairyGUI.GButton)GetChildAt(2);
            btn_close = (FairyGUI.GButton)GetChildAt(3);
            list = (FairyGUI.GList)GetChildAt(4);
            title = (FairyGUI.GTextField)GetChildAt(5);
        }
    }

    public class com_task_item : FairyGUI.GComponent
    {
        public FairyGUI.GImage gold_icon;
        public FairyGUI.GTextField number_text;
        public FairyGUI.GProgressBar progress;
        public FairyGUI.GTextField progress_text;
        public FairyGUI.GTextField content_text;
        public btn_claim btn_claim;
        public const string URL = "ui://gsmwqt5zp44vf";

        public static com_task_item CreateInstance()
        {
            return (com_task_item)UIPackage.CreateObject("ZM_Tasks_13", "com_task_item");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            gold_icon = (FairyGUI.GImage)GetChildAt(2);
            number_text = (FairyGUI.GTextField)GetChildAt(3);
            progress = (FairyGUI.GProgressBar)GetChildAt(4);
            progress_text = (FairyGUI.GTextField)GetChildAt(5);
            content_text = (FairyGUI.GTextField)GetChildAt(6);
            // btn_claim at index 7 is the extension class, so its state controller is ready to
            // switch between State_nor and State_grey as soon as this item exists.
            this.btn_claim = (btn_claim)GetChildAt(7);
        }
    }

    public class com_task_reward : FairyGUI.GComponent
    {
        public FairyGUI.GGraph bg_parent;
        public FairyGUI.GGraph fx_place;
        public FairyGUI.GTextField text_award;
        public FairyGUI.GTextField title1;
        public FairyGUI.GComponent wheel;
        public FairyGUI.GButton btn_mult;
        public FairyGUI.GButton btn_claim;
        public FairyGUI.Transition t0;
        public const string URL = "ui://gsmwqt5zuhql2";

        public static com_task_reward CreateInstance()
        {
            return (com_task_reward)UIPackage.CreateObject("ZM_Tasks_13", "com_task_reward");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0, 2 and 3 are unbound. The btn_claim field here is a plain GButton, unlike
            // the btn_claim class used in com_task_item.
            bg_parent = (FairyGUI.GGraph)GetChildAt(1);
            fx_place = (FairyGUI.GGraph)GetChildAt(4);
            text_award = (FairyGUI.GTextField)GetChildAt(5);
            title1 = (FairyGUI.GTextField)GetChildAt(6);
            wheel = (FairyGUI.GComponent)GetChildAt(7);
            btn_mult = (FairyGUI.GButton)GetChildAt(8);
            this.btn_claim = (FairyGUI.GButton)GetChildAt(9);
            t0 = GetTransitionAt(0);
        }
    }

    public class ZM_Tasks_13Binder
    {
        public static void BindAll()
        {
            // Registers five URLs; btn_com gets none because it is not a UI class. Any item
            // created before this call is built as its base type and fails the casts above.
            UIObjectFactory.SetPackageItemExtension(com_taskView.URL, typeof(com_taskView));
            UIObjectFactory.SetPackageItemExtension(btn_task_tab.URL, typeof(btn_task_tab));
            UIObjectFactory.SetPackageItemExtension(com_task_item.URL, typeof(com_task_item));
            UIObjectFactory.SetPackageItemExtension(btn_claim.URL, typeof(btn_claim));
            UIObjectFactory.SetPackageItemExtension(com_task_reward.URL, typeof(com_task_reward));
        }
    }
}

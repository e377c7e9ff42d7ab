/*
 * Binds the ZM_Turntable_11 wheel screen. com_wheel holds a com_disc of eight com_coin award slots
 * and a btn_go1 spin button. com_coin and btn_go1 also expose controllers whose page indices the
 * integer constants name. btn_go is registered too but carries only a text field, and btn_close
 * here is a plain class of button-state numbers. BindAll must run before creation, because
 * com_wheel casts its children to com_disc and btn_go1, and com_disc casts its own to com_coin.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Turntable_11
{
    public class btn_close
    {
		public int _Button_up = 0;
		public int _Button_down = 1;
		public int _Button_over = 2;
		public int _Button_selectedOver = 3;
		public const int Button_up = 0;
		public const int Button_down = 1;
		public const int Button_over = 2;
		public const int Button_selectedOver = 3;
    }

    public class btn_go1 : FairyGUI.GButton
    {
		/// <summary>
		/// cont_spin pages are Spin_none (0) and Spin_grey (1), and cont_state pages are State_None
		/// (0), State_Video (1) and State_Limit (2). The underscored fields repeat these numbers as
		/// mutable instance fields.
		/// </summary>
		public int _Spin_none = 0;
		public int _Spin_grey = 1;
		public int _State_None = 0;
		public int _State_Video = 1;
		public int _State_Limit = 2;
		public const int Spin_none = 0;
		public const int Spin_grey = 1;
		public const int State_None = 0;
		public const int State_Video = 1;
		public const int State_Limit = 2;

        public Controller cont_spin;
        public Controller cont_state;
        public FairyGUI.GTextField text_time;
        public const string URL = "ui://8k6ttzvxn6lkt";

        public static btn_go1 CreateInstance()
        {
            return (btn_go1)UIPackage.CreateObject("ZM_Turntable_11", "btn_go1");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Both controllers are taken by position: cont_spin is the package's first controller
            // and cont_state its second. Swapping them in the package would swap these fields with
            // no cast error, since both are Controller.
            cont_spin = GetControllerAt(0);
            cont_state = GetControllerAt(1);
            text_time = (FairyGUI.GTextField)GetChildAt(3);
        }
    }

    public class com_coin : FairyGUI.GComponent
    {
		/// <summary>
		/// more_coin uses More_coin_less (0) and More_coin_more (1); status uses Status_a (0) and
		/// Status_b (1).
		/// </summary>
		public int _More_coin_less = 0;
		public int _More_coin_more = 1;
		public int _Status_a = 0;
		public int _Status_b = 1;
		public const int More_coin_less = 0;
		public const int More_coin_more = 1;
		public const int Status_a = 0;
		public const int Status_b = 1;

        public Controller more_coin;
        public Controller status;
        public FairyGUI.GTextField text_num;
        public const string URL = "ui://8k6ttzvxsebxc";

        public static com_coin CreateInstance()
        {
            return (com_coin)UIPackage.CreateObject("ZM_Turntable_11", "com_coin");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            more_coin = GetControllerAt(0);
            status = GetControllerAt(1);
            text_num = (FairyGUI.GTextField)GetChildAt(1);
        }
    }

    public class btn_go : FairyGUI.GButton
    {
        public FairyGUI.GTextField text_spintimes;
        public const string URL = "ui://8k6ttzvxsebxb";

        public static btn_go CreateInstance()
        {
            return (btn_go)UIPackage.CreateObject("ZM_Turntable_11", "btn_go");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            text_spintimes = (FairyGUI.GTextField)GetChildAt(1);
        }
    }

    public class com_disc : FairyGUI.GComponent
    {
        public com_coin award1;
        public com_coin award2;
        public com_coin award3;
        public com_coin award4;
        public com_coin award5;
        public com_coin award6;
        public com_coin award7;
        public com_coin award8;
        public const string URL = "ui://8k6ttzvxsebxf";

        public static com_disc CreateInstance()
        {
            return (com_disc)UIPackage.CreateObject("ZM_Turntable_11", "com_disc");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 is unbound and the eight award slots sit at indices 1 to 8 in order, so
            // awardN is child N; for example, award3 is child 3.
            award1 = (com_coin)GetChildAt(1);
            award2 = (com_coin)GetChildAt(2);
            award3 = (com_coin)GetChildAt(3);
            award4 = (com_coin)GetChildAt(4);
            award5 = (com_coin)GetChildAt(5);
            award6 = (com_coin)GetChildAt(6);
            award7 = (com_coin)GetChildAt(7);
            award8 = (com_coin)GetChildAt(8);
        }
    }

    public class com_wheel : FairyGUI.GComponent
    {
        public FairyGUI.GGraph point;
        public com_disc disc;
        public FairyGUI.GGraph light_parent;
        public FairyGUI.GButton close;
        public btn_go1 btn_spin;
        public FairyGUI.GTextField title1;
        public FairyGUI.GRichTextField limit;
        public const string URL = "ui://8k6ttzvxsebxa";

        public static com_wheel CreateInstance()
        {
            return (com_wheel)UIPackage.CreateObject("ZM_Turntable_11", "com_wheel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 and 2 are unbound. btn_spin is cast to btn_go1 rather than btn_go, so
            // btn_go1's registration is the one this wheel needs.
            point = (FairyGUI.GGraph)GetChildAt(1);
            disc = (com_disc)GetChildAt(3);
            light_parent = (FairyGUI.GGraph)GetChildAt(4);
            close = (FairyGUI.GButton)GetChildAt(5);
            btn_spin = (btn_go1)GetChildAt(6);
            title1 = (FairyGUI.GTextField)GetChildAt(7);
            // GRichTextField is a subclass of GTextField, so a plain text field at index 8 would
            // fail this cast.
            limit = (FairyGUI.GRichTextField)GetChildAt(8);
        }
    }

    public class ZM_Turntable_11Binder
    {
        public static void BindAll()
        {
            // Each call maps one URL to one class. btn_close has no registration because it holds
            // only constants.
            UIObjectFactory.SetPackageItemExtension(btn_go1.URL, typeof(btn_go1));
            UIObjectFactory.SetPackageItemExtension(com_wheel.URL, typeof(com_wheel));
            UIObjectFactory.SetPackageItemExtension(btn_go.URL, typeof(btn_go));
            UIObjectFactory.SetPackageItemExtension(com_coin.URL, typeof(com_coin));
            UIObjectFactory.SetPackageItemExtension(com_disc.URL, typeof(com_disc));
        }
    }
}

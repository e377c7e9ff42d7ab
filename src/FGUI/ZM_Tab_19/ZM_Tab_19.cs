/*
 * Binds the ZM_Tab_19 package. Four tab buttons each expose one controller, com_bottom_panel
 * collects the four buttons, and com_main_tab holds that panel as its first child.
 * ZM_Tab_19Binder.BindAll registers all six classes by URL and has to run before any of these
 * items is created, because com_main_tab casts its child to com_bottom_panel, which casts its own
 * children to the button classes. The Tab constants name controller page indices, so selecting
 * Tab_select sets cont_tab.selectedIndex to 1.
 */
using FairyGUI;

namespace FGUI.ZM_Tab_19
{
    public class btn_mail : FairyGUI.GButton
    {
		/// <summary>
		/// The instance fields repeat the constants' numbers but are plain per-object fields that
		/// can be reassigned, while the constants are fixed at compile time.
		/// </summary>
		public int _Tab_normal = 0;
		public int _Tab_select = 1;
		public const int Tab_normal = 0;
		public const int Tab_select = 1;

        public Controller cont_tab;
        public const string URL = "ui://a98xmhwktqjz8";

        public static btn_mail CreateInstance()
        {
            return (btn_mail)UIPackage.CreateObject("ZM_Tab_19", "btn_mail");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            cont_tab = GetControllerAt(0);
        }
    }

    public class btn_main : FairyGUI.GButton
    {
		public int _Tab_normal = 0;
		public int _Tab_select = 1;
		public const int Tab_normal = 0;
		public const int Tab_select = 1;

        public Controller cont_tab;
        public const string URL = "ui://a98xmhwktqjz1f";

        public static btn_main CreateInstance()
        {
            return (btn_main)UIPackage.CreateObject("ZM_Tab_19", "btn_main");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            cont_tab = GetControllerAt(0);
        }
    }

    public class btn_options : FairyGUI.GButton
    {
		public int _Tab_normal = 0;
		public int _Tab_select = 1;
		public const int Tab_normal = 0;
		public const int Tab_select = 1;

        public Controller cont_tab;
        public const string URL = "ui://a98xmhwkm0oh1g";

        public static btn_options CreateInstance()
        {
            return (btn_options)UIPackage.CreateObject("ZM_Tab_19", "btn_options");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            cont_tab = GetControllerAt(0);
        }
    }

    public class btn_sign : FairyGUI.GButton
    {
		public int _Tab_normal = 0;
		public int _Tab_select = 1;
		public const int Tab_normal = 0;
		public const int Tab_select = 1;

        public Controller cont_tab;
        public const string URL = "ui://a98xmhwktqjz7";

        public static btn_sign CreateInstance()
        {
            return (btn_sign)UIPackage.CreateObject("ZM_Tab_19", "btn_sign");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            cont_tab = GetControllerAt(0);
        }
    }

    public class com_bottom_panel : FairyGUI.GComponent
    {
        public btn_mail btn_mail;
        public btn_main btn_main;
        public btn_options btn_options;
        public btn_sign btn_signin;
        public const string URL = "ui://a98xmhwktqjz1e";

        public static com_bottom_panel CreateInstance()
        {
            return (com_bottom_panel)UIPackage.CreateObject("ZM_Tab_19", "com_bottom_panel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 is unbound and the buttons occupy indices 1 to 4. Each cast needs its class
            // registered, or the base builds a plain GButton and the cast throws.
            this.btn_mail = (btn_mail)GetChildAt(1);
            this.btn_main = (btn_main)GetChildAt(2);
            this.btn_options = (btn_options)GetChildAt(3);
            btn_signin = (btn_sign)GetChildAt(4);
        }
    }

    public class com_main_tab : FairyGUI.GComponent
    {
        public com_bottom_panel com_tab;
        public const string URL = "ui://a98xmhwktqjz0";

        public static com_main_tab CreateInstance()
        {
            return (com_main_tab)UIPackage.CreateObject("ZM_Tab_19", "com_main_tab");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // By the time this runs, the child has already run its own ConstructFromXML during
            // base construction, so com_tab's button fields are already set.
            com_tab = (com_bottom_panel)GetChildAt(0);
        }
    }

    public class ZM_Tab_19Binder
    {
        public static void BindAll()
        {
            // Each call maps one package URL to one class, so the order of the six calls does not
            // matter. Until they run, CreateInstance and the child casts above throw
            // InvalidCastException.
            UIObjectFactory.SetPackageItemExtension(btn_options.URL, typeof(btn_options));
            UIObjectFactory.SetPackageItemExtension(com_main_tab.URL, typeof(com_main_tab));
            UIObjectFactory.SetPackageItemExtension(com_bottom_panel.URL, typeof(com_bottom_panel));
            UIObjectFactory.SetPackageItemExtension(btn_main.URL, typeof(btn_main));
            UIObjectFactory.SetPackageItemExtension(btn_sign.URL, typeof(btn_sign));
            UIObjectFactory.SetPackageItemExtension(btn_mail.URL, typeof(btn_mail));
        }
    }
}

/*
 * Binds the ZM_store_17 gold shop. com_buygold holds a header, a gold_list, a btn_watchAd1 button
 * and a close button. buygold_item groups text fields, a discount group and a btn_buy button, each
 * keyed by controllers whose page indices the integer constants name. btn_close is a plain class
 * holding only Can_buy numbers. BindAll registers the four UI classes and must run before creation
 * so the casts to btn_buy and btn_watchAd1 succeed.
 */
using FairyGUI;

namespace FGUI.ZM_store_17
{
    public class btn_buy : FairyGUI.GButton
    {public const int Can_buy_0 = 0;
		public int _Can_buy_0 = 0;
		public const int Can_buy_1 = 1;
		public int _Can_buy_1 = 1;

        public Controller can_buy;
        public Controller index;
        public FairyGUI.GTextField btn_text;
        public const string URL = "ui://5crzgdh6d3a90";

        public static btn_buy CreateInstance()
        {
            return (btn_buy)UIPackage.CreateObject("ZM_store_17", "btn_buy");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers are read by position: can_buy is first and index is second.
            can_buy = GetControllerAt(0);
            index = GetControllerAt(1);
            btn_text = (FairyGUI.GTextField)GetChildAt(2);
        }
    }

    public class btn_close
    {
		/// <summary>
		/// This class derives from no FairyGUI type and is never registered. It carries the same
		/// Can_buy numbers as btn_buy, for use as named indices only.
		/// </summary>
		public int _Can_buy_0 = 0;
		public int _Can_buy_1 = 1;
		public const int Can_buy_0 = 0;
		public const int Can_buy_1 = 1;
    }

    public class btn_watchAd1 : FairyGUI.GButton
    {public const int Can_buy_can = 0;
		public int _Can_buy_can = 0;
		public const int Can_buy_cd = 1;
		public int _Can_buy_cd = 1;

        public Controller can_buy;
        public FairyGUI.GTextField btn_text;
        public FairyGUI.GTextField watch;
        public const string URL = "ui://5crzgdh6re5l1o";

        public static btn_watchAd1 CreateInstance()
        {
            return (btn_watchAd1)UIPackage.CreateObject("ZM_store_17", "btn_watchAd1");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            can_buy = GetControllerAt(0);
            btn_text = (FairyGUI.GTextField)GetChildAt(1);
            watch = (FairyGUI.GTextField)GetChildAt(2);
        }
    }

    public class buygold_item : FairyGUI.GComponent
    {public const int Index_0 = 0;
		public int _Index_0 = 0;
		public const int Index_1 = 1;
		public int _Index_1 = 1;
		public const int Index_2 = 2;
		public int _Index_2 = 2;
		public const int Index_3 = 3;
		public int _Index_3 = 3;
		public const int Index_4 = 4;
		public int _Index_4 = 4;

        public Controller index;
        public FairyGUI.GTextField off_text;
        public FairyGUI.GTextField content_text;
        public FairyGUI.GGroup discount;
        public FairyGUI.GTextField coin_text;
        public btn_buy btn_buy;
        public FairyGUI.GTextField text_ads;
        public const string URL = "ui://5crzgdh6d3a91";

        public static buygold_item CreateInstance()
        {
            return (buygold_item)UIPackage.CreateObject("ZM_store_17", "buygold_item");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            index = GetControllerAt(0);
            // Children 0, 1 and 6 are unbound. btn_buy at index 7 must be registered, or the cast
            // throws.
            off_text = (FairyGUI.GTextField)GetChildAt(2);
            content_text = (FairyGUI.GTextField)GetChildAt(3);
            discount = (FairyGUI.GGroup)GetChildAt(4);
            coin_text = (FairyGUI.GTextField)GetChildAt(5);
            this.btn_buy = (btn_buy)GetChildAt(7);
            text_ads = (FairyGUI.GTextField)GetChildAt(8);
        }
    }

    public class com_buygold : FairyGUI.GComponent
    {
		/// <summary>
		/// Pay_type_ad (0) and Pay_type_max (1) index the pay_type controller.
		/// </summary>
		public int _Pay_type_ad = 0;
		public int _Pay_type_max = 1;
		public const int Pay_type_ad = 0;
		public const int Pay_type_max = 1;

        public Controller pay_type;
        public FairyGUI.GButton com_head;
        public FairyGUI.GList gold_list;
        public FairyGUI.GButton top_gold;
        public FairyGUI.GTextField text_my_ads;
        public btn_watchAd1 btn_watch;
        public FairyGUI.GButton btn_close;
        public const string URL = "ui://5crzgdh6d3a92";

        public static com_buygold CreateInstance()
        {
            return (com_buygold)UIPackage.CreateObject("ZM_store_17", "com_buygold");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            pay_type = GetControllerAt(0);
            // Child 4 is unbound, so text_my_ads, btn_watch and btn_close sit at 5, 6 and 7; a
            // child inserted earlier in the package would shift all three.
            com_head = (FairyGUI.GButton)GetChildAt(1);
            gold_list = (FairyGUI.GList)GetChildAt(2);
            top_gold = (FairyGUI.GButton)GetChildAt(3);
            text_my_ads = (FairyGUI.GTextField)GetChildAt(5);
            btn_watch = (btn_watchAd1)GetChildAt(6);
            this.btn_close = (FairyGUI.GButton)GetChildAt(7);
        }
    }

    public class ZM_store_17Binder
    {
        public static void BindAll()
        {
            // Four registrations, one per UI class, and each must happen before its item is
            // created.
            UIObjectFactory.SetPackageItemExtension(btn_buy.URL, typeof(btn_buy));
            UIObjectFactory.SetPackageItemExtension(buygold_item.URL, typeof(buygold_item));
            UIObjectFactory.SetPackageItemExtension(com_buygold.URL, typeof(com_buygold));
            UIObjectFactory.SetPackageItemExtension(btn_watchAd1.URL, typeof(btn_watchAd1));
        }
    }
}

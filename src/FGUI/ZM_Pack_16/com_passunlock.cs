/*
 * Declares three plain classes that hold int constants and matching fields and bind nothing:
 * pack_panel, btn_close1 and btn_close. It also declares com_passunlock, a ZM_Pack_16 component.
 * After the base class has built it, com_passunlock's ConstructFromXML caches two controllers and
 * eight children by display-list index; its com_pic cast needs ZM_Pack_16Binder.BindAll to have
 * run first.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Pack_16
{
    public class pack_panel
    {
        /// <summary>
        /// pack_panel repeats the Pay_type_ constants and fields of com_passunlock with the same
        /// values, 0 and 1; _Pay_type_ad starts at 0 with no initializer.
        /// </summary>
        public int _Pay_type_ad;
        public const int Pay_type_ad = 0;
        public const int Pay_type_max = 1;
        public int _Pay_type_max = 1;
    }

    public class btn_close1
    {
        public int _Button_up;
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
    }

    public class btn_close
    {
        public int _Button_up;
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
    }

    public class com_passunlock : GComponent
    {
        public int _Pay_type_ad;
        public const int Pay_type_ad = 0;
        public const int Pay_type_max = 1;
        public int _Pay_type_max = 1;
        public Controller pay_type;
        public Controller gift_switch;
        public com_pic loader;
        public GButton btn_close;
        public GTextField text_allgold;
        public GButton btn_buypass;
        public GTextField tips;
        public GTextField ads;
        public GButton btn_max_pay;
        public const string URL = "ui://5gv9hkgsd3a91";

        public static com_passunlock CreateInstance()
        {
            return (com_passunlock)UIPackage.CreateObject("ZM_Pack_16", "com_passunlock");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers are taken by index as well. If they were reordered in the package,
            // pay_type and gift_switch would swap without any error, since both casts are to
            // Controller.
            pay_type = GetControllerAt(0);
            gift_switch = GetControllerAt(1);
            // Children 0 to 2 get no field.
            loader = (com_pic)GetChildAt(3);
            // this.btn_close names the field, a GButton, which shares its name with the btn_close
            // class declared in this file.
            this.btn_close = (GButton)GetChildAt(4);
            // Indices 5 and 6 get no field; binding resumes at 7 and runs without gaps to 11.
            text_allgold = (GTextField)GetChildAt(7);
            btn_buypass = (GButton)GetChildAt(8);
            tips = (GTextField)GetChildAt(9);
            ads = (GTextField)GetChildAt(10);
            btn_max_pay = (GButton)GetChildAt(11);
        }
    }
}

/*
 * Three-day gift window. Its pay_type controller picks among the ad (0), max (1) and get (2)
 * pages. ConstructFromXML binds animation graphs, three com_item day cards, two text fields, four
 * buttons and a group by child index.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.threeDaysGift
{
    public class com_three_days : GComponent
    {
        public int _Pay_type_ad = 0;
        public const int Pay_type_ad = 0;
        public const int Pay_type_max = 1;
        public const int Pay_type_get = 2;
        public int _Pay_type_max = 1;
        public int _Pay_type_get = 2;
        public Controller pay_type;
        public GGraph ani_bg;
        public GGraph node_end;
        public GGraph ani_title;
        public com_item day1;
        public com_item day2;
        public com_item day3;
        public GTextField text_have;
        public GTextField need_text;
        public GButton btn_max_pack;
        public GButton btn_get;
        public btn_watchAd btn_buypack;
        public GButton btn_close;
        public GGroup groups;
        public const string URL = "ui://k972hayzke930";

        public static com_three_days CreateInstance()
        {
            return (com_three_days)UIPackage.CreateObject("threeDaysGift", "com_three_days");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            pay_type = GetControllerAt(0);
            // Indices 3 and 9 are skipped. Any reordering in the editor shifts these indices and
            // breaks the casts.
            ani_bg = (GGraph)GetChildAt(0);
            node_end = (GGraph)GetChildAt(1);
            ani_title = (GGraph)GetChildAt(2);
            // day1 to day3 and btn_buypack use custom types, so their casts depend on
            // threeDaysGiftBinder.BindAll having run.
            day1 = (com_item)GetChildAt(4);
            day2 = (com_item)GetChildAt(5);
            day3 = (com_item)GetChildAt(6);
            text_have = (GTextField)GetChildAt(7);
            need_text = (GTextField)GetChildAt(8);
            btn_max_pack = (GButton)GetChildAt(10);
            btn_get = (GButton)GetChildAt(11);
            btn_buypack = (btn_watchAd)GetChildAt(12);
            btn_close = (GButton)GetChildAt(13);
            groups = (GGroup)GetChildAt(14);
        }
    }
}

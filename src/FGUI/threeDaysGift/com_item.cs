/*
 * One day's card in the three-day gift. It has a four-page state controller, a three-page day
 * controller, four item_reward slots at children 0–3, two selection images and two light images.
 * The underscore fields repeat the constants as instance values.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.threeDaysGift
{
    public class com_item : GComponent
    {
        public int _State_0 = 0;
        public int _Day_day1 = 0;
        public const int State_0 = 0;
        public const int State_1 = 1;
        public const int State_2 = 2;
        public const int State_3 = 3;
        public const int Day_day1 = 0;
        public const int Day_day2 = 1;
        public const int Day_day3 = 2;
        public Controller state;
        public Controller day;
        public item_reward item1;
        public item_reward item2;
        public item_reward item3;
        public item_reward item4;
        public GImage img_select;
        public GImage img_select2;
        public GImage light_0;
        public GImage light_1;
        public const string URL = "ui://k972hayzke931";

        public static com_item CreateInstance()
        {
            return (com_item)UIPackage.CreateObject("threeDaysGift", "com_item");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller 0 is state and controller 1 is day. Day_day1 is page 0, so day N maps to
            // page N-1; for example, Day_day3 is 2.
            state = GetControllerAt(0);
            day = GetControllerAt(1);
            // These item_reward casts depend on threeDaysGiftBinder.BindAll having run before the
            // card was created.
            item1 = (item_reward)GetChildAt(0);
            item2 = (item_reward)GetChildAt(1);
            item3 = (item_reward)GetChildAt(2);
            item4 = (item_reward)GetChildAt(3);
            img_select = (GImage)GetChildAt(4);
            img_select2 = (GImage)GetChildAt(5);
            light_0 = (GImage)GetChildAt(6);
            light_1 = (GImage)GetChildAt(7);
        }

        public int _State_1 = 1;
        public int _State_2 = 2;
        public int _State_3 = 3;
        public int _Day_day2 = 1;
        public int _Day_day3 = 2;
    }
}

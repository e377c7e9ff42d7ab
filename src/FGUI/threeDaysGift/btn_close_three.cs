/*
 * Holds only page-index constants for a button controller with up, down, over and selectedOver
 * pages. It is not a FairyGUI object and has no URL to register.
 */
namespace FGUI.threeDaysGift
{
    public class btn_close_three
    {
        public int _Button_up = 0;
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
    }
}

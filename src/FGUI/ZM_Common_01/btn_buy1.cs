/*
 * Four constants for the button states up 0, down 1, over 2 and selectedOver 3, plus per-instance
 * fields holding the same values.
 */
namespace FGUI.ZM_Common_01
{
    public class btn_buy1
    {
        public const int Button_up = 0;
        public const int Button_down = 1;
        public const int Button_over = 2;
        public const int Button_selectedOver = 3;
        public int _Button_up = 0;
        public int _Button_down = 1;
        public int _Button_over = 2;
        public int _Button_selectedOver = 3;
    }
}

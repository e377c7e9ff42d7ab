/*
 * Number pairs for win_lose (lose 0, win 1) and switchgift (a 0, b 1), kept as constants and as
 * instance fields.
 */
namespace FGUI.ZM_GameResult_08
{
    public class com_end
    {
        public const int Win_lose_lose = 0;
        public const int Win_lose_win = 1;
        public const int Switchgift_a = 0;
        public const int Switchgift_b = 1;
        public int _Win_lose_lose = 0;
        public int _Win_lose_win = 1;
        public int _Switchgift_a = 0;
        public int _Switchgift_b = 1;
    }
}

/*
 * Holds audio name strings for buttons, rewards, coins, background music, game results and
 * effects. Several values differ from their identifiers in case or spelling; for example, MainBg
 * holds hall_bgm and MakeupDone holds makupdone. Callers should therefore use the constant rather
 * than retype the name.
 */
namespace GartaZa
{
    public static class AudioConst
    {
        public const string UIButtonDefault = "ui_ButtonDefault";
        public const string DailyBonusCollect = "dailyBonus_collect";
        public const string CoinFly = "coinfly";
        public const string MainBg = "hall_bgm";
        public const string GameBg = "game_bgm";

        public const string dissolve = "dissolve";
        public const string fail = "fail";
        public const string Victoriously = "Victoriously";
        
        public const string MakeupDone = "makupdone";
        public const string wheel_spin = "wheel_spin";
        public const string game_open = "game_open";
        
        public const string egg = "egg";
    }
}

/*
 * Number pairs for buy state (ad 0, buy 1) and can-buy (can 0, cd 1), kept as constants and as
 * per-instance fields.
 */
namespace FGUI.ZM_AddCell_12
{
    public class btn_buy_one
    {
        public const int Buy_state_ad = 0;
        public const int Buy_state_buy = 1;
        public const int Can_buy_can = 0;
        public const int Can_buy_cd = 1;
        public int _Buy_state_ad = 0;
        public int _Buy_state_buy = 1;
        public int _Can_buy_can = 0;
        public int _Can_buy_cd = 1;
    }
}

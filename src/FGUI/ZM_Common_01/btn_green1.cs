/*
 * Numbers State_0 = 0 and State_1 = 1, kept as constants and as instance fields.
 */
namespace FGUI.ZM_Common_01
{
    public class btn_green1
    {
        public const int State_0 = 0;
        public const int State_1 = 1;
        public int _State_0 = 0;
        public int _State_1 = 1;
    }
}

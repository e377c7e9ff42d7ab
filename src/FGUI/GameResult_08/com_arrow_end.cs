/*
 * Binds com_arrow_end's title text and three buttons. btn_watchAd uses the btn_claim class from
 * ZM_Common_01, so that package's item must be registered too.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.GameResult_08
{
    public class com_arrow_end : GComponent
    {
        public GTextField title;
        public ZM_Common_01.btn_claim btn_watchAd;
        public GButton btn_restart;
        public GButton btn_back;

        public const string URL = "ui://8sjqw0q3rsd42f";

        public static com_arrow_end CreateInstance()
        {
            return (com_arrow_end)UIPackage.CreateObject("GameResult_08", "com_arrow_end");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0, 1 and 3 to 6 stay unbound, so the title sits at index 2.
            title = (GTextField)GetChildAt(2);
            btn_watchAd = (ZM_Common_01.btn_claim)GetChildAt(7);
            btn_restart = (GButton)GetChildAt(8);
            btn_back = (GButton)GetChildAt(9);
        }
    }
}

/*
 * Custom button from threeDaysGift with two controllers: buy_state (0 ad, 1 buy) and can_buy (0
 * can, 1 cd). ConstructFromXML binds controllers 0 and 1 and text children 2 and 3 after the base
 * class builds the button.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.threeDaysGift
{
    public class btn_watchAd : GButton
    {
        public int _Buy_state_ad = 0;
        public int _Can_buy_can = 0;
        public const int Buy_state_ad = 0;
        public const int Buy_state_buy = 1;
        public const int Can_buy_can = 0;
        public const int Can_buy_cd = 1;
        public Controller buy_state;
        public Controller can_buy;
        public GTextField btn_text;
        public GTextField watch;
        public const string URL = "ui://k972hayzd6uiw";

        public static btn_watchAd CreateInstance()
        {
            return (btn_watchAd)UIPackage.CreateObject("threeDaysGift", "btn_watchAd");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The package's controller order decides which controller becomes buy_state. Both are
            // plain Controller objects, so swapping them in the editor binds the wrong one without
            // any error.
            buy_state = GetControllerAt(0);
            can_buy = GetControllerAt(1);
            btn_text = (GTextField)GetChildAt(2);
            watch = (GTextField)GetChildAt(3);
        }

        public int _Buy_state_buy = 1;
        public int _Can_buy_cd = 1;
    }
}

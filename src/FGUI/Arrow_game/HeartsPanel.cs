/*
 * Binds the three heart images of the Arrow_game HeartsPanel component to typed fields once the
 * package has built the component's children.
 */
namespace FGUI.Arrow_game
{
    public class HeartsPanel : FairyGUI.GComponent
    {
        public FairyGUI.GImage xin_1;
        public FairyGUI.GImage xin_2;
        public FairyGUI.GImage xin_3;
        public const string URL = "ui://sjl9teijrsd4b";

        public static HeartsPanel CreateInstance()
        {
            return (HeartsPanel)FairyGUI.UIPackage.CreateObject("Arrow_game", "HeartsPanel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 to 2 stay unbound, and the hearts sit at display-list indices 3, 4 and 5,
            // so reordering children in the package shifts these casts.
            xin_1 = (FairyGUI.GImage)GetChildAt(3);
            xin_2 = (FairyGUI.GImage)GetChildAt(4);
            xin_3 = (FairyGUI.GImage)GetChildAt(5);
        }
    }
}

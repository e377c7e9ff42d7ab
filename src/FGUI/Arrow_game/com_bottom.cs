/*
 * Binds the Arrow_game bottom bar, exposing four buttons and a zoom slider taken from the built
 * component's children.
 */
namespace FGUI.Arrow_game
{
    public class com_bottom : FairyGUI.GComponent
    {
        public FairyGUI.GButton btn_clear;
        public FairyGUI.GButton btn_hint;
        public FairyGUI.GSlider zoomSlide;
        public FairyGUI.GButton btn_skin;
        public FairyGUI.GButton btn_setting;
        public const string URL = "ui://sjl9teijrto3x";

        public static com_bottom CreateInstance()
        {
            return (com_bottom)FairyGUI.UIPackage.CreateObject("Arrow_game", "com_bottom");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Indices 0, 1 and 5 to 8 are skipped, so btn_skin and btn_setting sit at 9 and 10;
            // inserting a child before them in the package breaks these casts.
            btn_clear = (FairyGUI.GButton)GetChildAt(2);
            btn_hint = (FairyGUI.GButton)GetChildAt(3);
            zoomSlide = (FairyGUI.GSlider)GetChildAt(4);
            btn_skin = (FairyGUI.GButton)GetChildAt(9);
            btn_setting = (FairyGUI.GButton)GetChildAt(10);
        }
    }
}

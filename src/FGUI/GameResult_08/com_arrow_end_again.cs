/*
 * Binds com_arrow_end_again's title text and its back, revive and restart buttons by display
 * position after the base class builds them from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.GameResult_08
{
    public class com_arrow_end_again : GComponent
    {
        public GTextField title;
        public GButton btn_back;
        public GButton btn_revive;
        public GButton btn_restart;

        public const string URL = "ui://8sjqw0q3rsd42h";

        public static com_arrow_end_again CreateInstance()
        {
            return (com_arrow_end_again)UIPackage.CreateObject("GameResult_08", "com_arrow_end_again");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            title = (GTextField)GetChildAt(2);
            btn_back = (GButton)GetChildAt(3);
            // Child 4, between btn_back and btn_revive, is unbound, and moving it shifts these
            // indices.
            btn_revive = (GButton)GetChildAt(5);
            btn_restart = (GButton)GetChildAt(6);
        }
    }
}

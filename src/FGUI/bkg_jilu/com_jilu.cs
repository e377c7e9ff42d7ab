/*
 * Binds com_jilu's close button, its com_panel child as panel, and a title field, all by display
 * index after construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.bkg_jilu
{
    public class com_jilu : GComponent
    {
        public GButton btn_close;
        public com_panel panel;
        public GTextField title1;

        public const string URL = "ui://u5bqcwhxf6p00";

        public static com_jilu CreateInstance()
        {
            return (com_jilu)UIPackage.CreateObject("bkg_jilu", "com_jilu");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btn_close = (GButton)GetChildAt(1);
            // panel needs com_panel registered first, or this cast throws. Child 0 stays unbound.
            panel = (com_panel)GetChildAt(2);
            title1 = (GTextField)GetChildAt(3);
        }
    }
}

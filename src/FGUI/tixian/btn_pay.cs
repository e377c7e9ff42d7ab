/*
 * Button wrapper from package tixian that binds the controller show_cd and children 1 to 4: two
 * text fields, text_cd and watch, then two images, ad_icon and img_saveingpot.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class btn_pay : GButton
    {
        public const string URL = "ui://md8tkwlzheqb2k";

        public static btn_pay CreateInstance()
        {
            return (btn_pay)UIPackage.CreateObject("tixian", "btn_pay");
        }

        public Controller show_cd;
        public GTextField text_cd;
        public GTextField watch;
        public GImage ad_icon;
        public GImage img_saveingpot;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children exist only after the base call above, so these lookups must
            // stay below it.
            show_cd = GetControllerAt(0);
            text_cd = (GTextField)GetChildAt(1);
            watch = (GTextField)GetChildAt(2);
            ad_icon = (GImage)GetChildAt(3);
            img_saveingpot = (GImage)GetChildAt(4);
        }
    }
}

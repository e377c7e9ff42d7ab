/*
 * Component from ZM_Img_02 that binds its first three children, two GImages and a GGraph, to bg,
 * img_icon and bg_parent in that order once the base has built them from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Img_02
{
    public class com_loadingBg : GComponent
    {
        public const string URL = "ui://g8449vzzopwg0";

        public static com_loadingBg CreateInstance()
        {
            return (com_loadingBg)UIPackage.CreateObject("ZM_Img_02", "com_loadingBg");
        }

        public GImage bg;
        public GImage img_icon;
        public GGraph bg_parent;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
            img_icon = (GImage)GetChildAt(1);
            bg_parent = (GGraph)GetChildAt(2);
        }
    }
}

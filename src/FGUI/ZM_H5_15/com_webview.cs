/*
 * Root component of package ZM_H5_15 that binds seven children by position after the base has
 * constructed them from XML, including the nested com_top and btn_icon wrappers.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_H5_15
{
    public class com_webview : GComponent
    {
        public const string URL = "ui://ldxlghf7j4a20";

        public static com_webview CreateInstance()
        {
            return (com_webview)UIPackage.CreateObject("ZM_H5_15", "com_webview");
        }

        public GComponent com_fly;
        public GGraph fly_area;
        public GImage top_bg;
        public GButton btn_close;
        public com_top com_top;
        public btn_icon btn_icon;
        public GButton btn_out;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            com_fly = (GComponent)GetChildAt(0);
            // Child 1 is skipped.
            fly_area = (GGraph)GetChildAt(2);
            top_bg = (GImage)GetChildAt(3);
            btn_close = (GButton)GetChildAt(4);
            // These casts succeed only when the created child is an instance of that wrapper
            // class, and a plain GComponent at this index throws InvalidCastException.
            com_top = (com_top)GetChildAt(5);
            btn_icon = (btn_icon)GetChildAt(6);
            btn_out = (GButton)GetChildAt(7);
        }
    }
}

/*
 * Component from ZM_Toast_23 that binds two buttons at children 1 and 2 and a text field at child
 * 4, leaving children 0 and 3 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Toast_23
{
    public class com_unclok_tips : GComponent
    {
        public const string URL = "ui://gyce6fovmoeq2";

        public static com_unclok_tips CreateInstance()
        {
            return (com_unclok_tips)UIPackage.CreateObject("ZM_Toast_23", "com_unclok_tips");
        }

        public GButton btn_close;
        public GButton btn_go;
        public GTextField text_tips;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btn_close = (GButton)GetChildAt(1);
            btn_go = (GButton)GetChildAt(2);
            // Index 4 assumes the layout has at least five children, and a shorter child list
            // makes this lookup fail.
            text_tips = (GTextField)GetChildAt(4);
        }
    }
}

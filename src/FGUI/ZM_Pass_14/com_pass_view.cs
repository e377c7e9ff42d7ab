/*
 * Typed ZM_Pass_14 component whose ConstructFromXML caches nine children by display-list index
 * after the base class has built it. Two of them are cast to progress_pass and com_List, which
 * need ZM_Pass_14Binder.BindAll to have registered those types beforehand.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Pass_14
{
    public class com_pass_view : GComponent
    {
        public GButton btn_recive;
        public progress_pass progress_pass;
        public GTextField text_level;
        public com_List list_panel;
        public GButton btn_tips;
        public GButton gold;
        public GTextField remain_time;
        public GGroup group_;
        public GButton close;
        public const string URL = "ui://wyu9msxws27h0";

        public static com_pass_view CreateInstance()
        {
            return (com_pass_view)UIPackage.CreateObject("ZM_Pass_14", "com_pass_view");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btn_recive = (GButton)GetChildAt(1);
            // The field progress_pass shares its name with its type. Children 0, 3, 4, 6, 7, 11
            // and 13 get no field.
            progress_pass = (progress_pass)GetChildAt(2);
            text_level = (GTextField)GetChildAt(5);
            list_panel = (com_List)GetChildAt(8);
            btn_tips = (GButton)GetChildAt(9);
            gold = (GButton)GetChildAt(10);
            remain_time = (GTextField)GetChildAt(12);
            group_ = (GGroup)GetChildAt(14);
            close = (GButton)GetChildAt(15);
        }
    }
}

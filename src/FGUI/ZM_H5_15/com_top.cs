/*
 * Component from ZM_H5_15 whose ConstructFromXML binds two text fields, a progress bar and a group
 * to children 2, 3, 4 and 6 after the base has built the child list.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_H5_15
{
    public class com_top : GComponent
    {
        public const string URL = "ui://ldxlghf7d3a95";

        public static com_top CreateInstance()
        {
            return (com_top)UIPackage.CreateObject("ZM_H5_15", "com_top");
        }

        public GTextField text_num;
        public GTextField text_more;
        public GProgressBar pb_num;
        public GGroup conect;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0, 1 and 5 are not bound, and each index is a position in the child list,
            // so reordering children in the editor breaks these casts.
            text_num = (GTextField)GetChildAt(2);
            text_more = (GTextField)GetChildAt(3);
            pb_num = (GProgressBar)GetChildAt(4);
            conect = (GGroup)GetChildAt(6);
        }
    }
}

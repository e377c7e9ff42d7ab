/*
 * Component from package tixian that binds four rich text fields from the odd child positions 1,
 * 3, 5 and 7, and its first transition as t1.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.tixian
{
    public class com_broadcast : GComponent
    {
        public const string URL = "ui://md8tkwlzgismek";

        public static com_broadcast CreateInstance()
        {
            return (com_broadcast)UIPackage.CreateObject("tixian", "com_broadcast");
        }

        public GRichTextField rich_text0;
        public GRichTextField rich_text1;
        public GRichTextField rich_text2;
        public GRichTextField rich_text3;
        public Transition t1;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Even positions 0, 2, 4 and 6 are not bound, and the field t1 refers to transition
            // index 0, not 1.
            rich_text0 = (GRichTextField)GetChildAt(1);
            rich_text1 = (GRichTextField)GetChildAt(3);
            rich_text2 = (GRichTextField)GetChildAt(5);
            rich_text3 = (GRichTextField)GetChildAt(7);
            t1 = GetTransitionAt(0);
        }
    }
}

/*
 * Wraps the com_goldreward package item: after the base class builds its children from XML,
 * ConstructFromXML stores a gold-amount text, an end_point text, a close button and a btn_claim
 * button by child index.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_AddCell_12
{
    public class com_goldreward : GComponent
    {
        public GTextField text_goldnum;
        public GTextField end_point;
        public GButton btn_close;
        public btn_claim btn_receive;
        public const string URL = "ui://cwrkvs46r8lgu";

        public static com_goldreward CreateInstance()
        {
            return (com_goldreward)UIPackage.CreateObject("ZM_AddCell_12", "com_goldreward");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            text_goldnum = (GTextField)GetChildAt(4);
            end_point = (GTextField)GetChildAt(5);
            btn_close = (GButton)GetChildAt(6);
            // The btn_claim cast works only if ZM_AddCell_12Binder.BindAll ran before this object
            // was created.
            btn_receive = (btn_claim)GetChildAt(8);
        }
    }
}

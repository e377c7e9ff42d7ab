/*
 * Component from ZM_Petty that, after the base has built the child list from XML, binds five text
 * fields to children 2 through 6 and the button btn_redeem to child 10.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Petty
{
    public class com_detail : GComponent
    {
        public const string URL = "ui://e9w4rbkqkbzob";

        public static com_detail CreateInstance()
        {
            return (com_detail)UIPackage.CreateObject("ZM_Petty", "com_detail");
        }

        public GTextField text_amount;
        public GTextField text_data;
        public GTextField text_order;
        public GTextField text_email;
        public GTextField text_limit;
        public GButton btn_redeem;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            text_amount = (GTextField)GetChildAt(2);
            text_data = (GTextField)GetChildAt(3);
            text_order = (GTextField)GetChildAt(4);
            text_email = (GTextField)GetChildAt(5);
            text_limit = (GTextField)GetChildAt(6);
            // Children 7 to 9 are skipped, so this index depends on the editor's child order, and
            // adding or removing an earlier child makes the cast fail or pick the wrong object.
            btn_redeem = (GButton)GetChildAt(10);
        }
    }
}

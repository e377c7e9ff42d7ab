/*
 * Component from ZM_Petty that binds btn_confirm at child 2 and three text fields at children 3 to
 * 5; its btn_confirm is a separate object from the one in com_account.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Petty
{
    public class com_scond_confirm : GComponent
    {
        public const string URL = "ui://e9w4rbkqkbzoe";

        public static com_scond_confirm CreateInstance()
        {
            return (com_scond_confirm)UIPackage.CreateObject("ZM_Petty", "com_scond_confirm");
        }

        public GButton btn_confirm;
        public GTextField text_account;
        public GTextField text_first_name;
        public GTextField text_last_name;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 and 1 are not bound.
            btn_confirm = (GButton)GetChildAt(2);
            text_account = (GTextField)GetChildAt(3);
            text_first_name = (GTextField)GetChildAt(4);
            text_last_name = (GTextField)GetChildAt(5);
        }
    }
}

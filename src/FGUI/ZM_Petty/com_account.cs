/*
 * Form component from ZM_Petty that groups three nested input wrappers (com_email, com_firstName,
 * com_lastName) and a confirm button, bound to children 4 to 7 after base construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Petty
{
    public class com_account : GComponent
    {
        public const string URL = "ui://e9w4rbkqkbzo4";

        public static com_account CreateInstance()
        {
            return (com_account)UIPackage.CreateObject("ZM_Petty", "com_account");
        }

        public com_email com_email;
        public com_firstName com_first_name;
        public com_lastName com_last_name;
        public GButton btn_confirm;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 to 3 are not bound, and the nested casts throw InvalidCastException if
            // these children are not instances of the wrapper classes.
            com_email = (com_email)GetChildAt(4);
            com_first_name = (com_firstName)GetChildAt(5);
            com_last_name = (com_lastName)GetChildAt(6);
            btn_confirm = (GButton)GetChildAt(7);
        }
    }
}

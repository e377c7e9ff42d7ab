/*
 * Component from ZM_Petty with one bound child, the GTextInput at index 2 stored in
 * enter_first_name; com_account reaches it through its com_first_name field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Petty
{
    public class com_firstName : GComponent
    {
        public const string URL = "ui://e9w4rbkqkbzo8";

        public static com_firstName CreateInstance()
        {
            return (com_firstName)UIPackage.CreateObject("ZM_Petty", "com_firstName");
        }

        public GTextInput enter_first_name;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            enter_first_name = (GTextInput)GetChildAt(2);
        }
    }
}

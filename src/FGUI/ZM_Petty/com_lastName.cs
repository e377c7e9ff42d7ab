/*
 * Component from ZM_Petty with one bound child, the GTextInput at index 2 stored in
 * enter_last_name; com_account holds it as com_last_name.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Petty
{
    public class com_lastName : GComponent
    {
        public const string URL = "ui://e9w4rbkqkbzo9";

        public static com_lastName CreateInstance()
        {
            return (com_lastName)UIPackage.CreateObject("ZM_Petty", "com_lastName");
        }

        public GTextInput enter_last_name;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            enter_last_name = (GTextInput)GetChildAt(2);
        }
    }
}

/*
 * Component from ZM_Petty that wraps a single text input, bound from child 2 to enter_email once
 * the base has built the children from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Petty
{
    public class com_email : GComponent
    {
        public const string URL = "ui://e9w4rbkqkbzo5";

        public static com_email CreateInstance()
        {
            return (com_email)UIPackage.CreateObject("ZM_Petty", "com_email");
        }

        public GTextInput enter_email;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            enter_email = (GTextInput)GetChildAt(2);
        }
    }
}

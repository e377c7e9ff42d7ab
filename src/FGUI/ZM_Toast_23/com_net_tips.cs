/*
 * Component from ZM_Toast_23 that binds its first controller as state and child 2 as the text
 * field text_tips, both after the base has built controllers and children from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Toast_23
{
    public class com_net_tips : GComponent
    {
        public const string URL = "ui://gyce6fovcmho4";

        public static com_net_tips CreateInstance()
        {
            return (com_net_tips)UIPackage.CreateObject("ZM_Toast_23", "com_net_tips");
        }

        public Controller state;
        public GTextField text_tips;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
            text_tips = (GTextField)GetChildAt(2);
        }
    }
}

/*
 * Component from ZM_Toast_23 whose only bound part is the text field at child 1, text_tips;
 * com_tips nests an instance of it as node_tips.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Toast_23
{
    public class com_word : GComponent
    {
        public const string URL = "ui://gyce6fovopwg1";

        public static com_word CreateInstance()
        {
            return (com_word)UIPackage.CreateObject("ZM_Toast_23", "com_word");
        }

        public GTextField text_tips;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            text_tips = (GTextField)GetChildAt(1);
        }
    }
}

/*
 * Component from ZM_Toast_23 that holds a nested com_word at child 0 as node_tips, whose own
 * text_tips carries the text, and its first transition as t0.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Toast_23
{
    public class com_tips : GComponent
    {
        public const string URL = "ui://gyce6fovopwg0";

        public static com_tips CreateInstance()
        {
            return (com_tips)UIPackage.CreateObject("ZM_Toast_23", "com_tips");
        }

        public com_word node_tips;
        public Transition t0;
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            node_tips = (com_word)GetChildAt(0);
            t0 = GetTransitionAt(0);
        }
    }
}

/*
 * Wraps item_chatText_left, exposing its first controller as type, a text field at index 5, a
 * loader at index 6 as head, and its first transition.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_AIchat
{
    public class item_chatText_left : GComponent
    {
        public Controller type;
        public GTextField text_content;
        public GLoader head;
        public Transition t0;

        public const string URL = "ui://tksc66j2cv0eb";

        public static item_chatText_left CreateInstance()
        {
            return (item_chatText_left)UIPackage.CreateObject("LG_AIchat", "item_chatText_left");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            type = GetControllerAt(0);
            text_content = (GTextField)GetChildAt(5);
            // head is a GLoader, whose shown content comes from its url property.
            head = (GLoader)GetChildAt(6);
            t0 = GetTransitionAt(0);
        }
    }
}

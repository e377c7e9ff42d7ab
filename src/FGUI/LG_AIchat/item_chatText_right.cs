/*
 * Wraps item_chatText_right, binding its text field at index 4 as text_content and a chat_head
 * child at index 5 as btn_head.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_AIchat
{
    public class item_chatText_right : GComponent
    {
        public GTextField text_content;
        public chat_head btn_head;

        public const string URL = "ui://tksc66j2cv0eg";

        public static item_chatText_right CreateInstance()
        {
            return (item_chatText_right)UIPackage.CreateObject("LG_AIchat", "item_chatText_right");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            text_content = (GTextField)GetChildAt(4);
            // This cast needs chat_head registered by LG_AIchatBinder before this item is created.
            btn_head = (chat_head)GetChildAt(5);
        }
    }
}

/*
 * Binds com_chat: two controllers, a list, a text input, several buttons including the btn_send
 * and btn_tophead subclasses, a name field and a group, each by index after the base class builds
 * it.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_AIchat
{
    public class com_chat : GComponent
    {
        public Controller type;
        public Controller have_free;
        public GList list_;
        public GTextInput input_message;
        public btn_send btn_send;
        public GButton btn_photo;
        public GButton btn_video;
        public GTextField text_name;
        public GButton btn_gold;
        public btn_tophead btn_tophead;
        public GGroup group_;
        public GButton btn_close;

        public const string URL = "ui://tksc66j2cv0ea";

        public static com_chat CreateInstance()
        {
            return (com_chat)UIPackage.CreateObject("LG_AIchat", "com_chat");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // type is controller 0 and have_free is controller 1, and this order must match the
            // layout.
            type = GetControllerAt(0);
            have_free = GetControllerAt(1);
            // Children 0 to 5 and 11 stay unbound, and list_ is the first bound child, at index 6.
            list_ = (GList)GetChildAt(6);
            input_message = (GTextInput)GetChildAt(7);
            btn_send = (btn_send)GetChildAt(8);
            btn_photo = (GButton)GetChildAt(9);
            btn_video = (GButton)GetChildAt(10);
            text_name = (GTextField)GetChildAt(12);
            btn_gold = (GButton)GetChildAt(13);
            btn_tophead = (btn_tophead)GetChildAt(14);
            group_ = (GGroup)GetChildAt(15);
            btn_close = (GButton)GetChildAt(16);
        }
    }
}

/*
 * Maps eleven LG_AIchat package item URLs to their classes. Creating those items, directly or as
 * children, then yields the subclasses that other LG_AIchat classes cast to.
 */
using FairyGUI;

namespace FGUI.LG_AIchat
{
    public class LG_AIchatBinder
    {
        public static void BindAll()
        {
            // Each literal URL must match its package item exactly. Otherwise that item is built
            // as a base type, and casts such as com_chat's btn_send fail.
            UIObjectFactory.SetPackageItemExtension("ui://tksc66j210evn2o", typeof(btn_watchAd));
            UIObjectFactory.SetPackageItemExtension("ui://tksc66j210evn2q", typeof(btn_tophead));
            UIObjectFactory.SetPackageItemExtension(com_chatChoose.URL, typeof(com_chatChoose));
            UIObjectFactory.SetPackageItemExtension("ui://tksc66j2cv0e7", typeof(btn_chooseItem));
            UIObjectFactory.SetPackageItemExtension(com_chat.URL, typeof(com_chat));
            UIObjectFactory.SetPackageItemExtension(item_chatText_left.URL, typeof(item_chatText_left));
            UIObjectFactory.SetPackageItemExtension(item_chatImage.URL, typeof(item_chatImage));
            UIObjectFactory.SetPackageItemExtension(item_chatText_right.URL, typeof(item_chatText_right));
            UIObjectFactory.SetPackageItemExtension("ui://tksc66j2cv0eh", typeof(btn_send));
            UIObjectFactory.SetPackageItemExtension("ui://tksc66j2ljeg29", typeof(chat_head));
            UIObjectFactory.SetPackageItemExtension(com_ChatNumber.URL, typeof(com_ChatNumber));
        }
    }
}

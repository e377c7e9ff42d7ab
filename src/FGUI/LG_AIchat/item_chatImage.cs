/*
 * Wraps item_chatImage and binds only its child at index 8, a button, as btn_unlock. The other
 * children stay unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_AIchat
{
    public class item_chatImage : GComponent
    {
        public GButton btn_unlock;

        public const string URL = "ui://tksc66j2cv0ee";

        public static item_chatImage CreateInstance()
        {
            return (item_chatImage)UIPackage.CreateObject("LG_AIchat", "item_chatImage");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Any change to the eight children before it shifts this index.
            btn_unlock = (GButton)GetChildAt(8);
        }
    }
}

/*
 * Binds com_chatChoose: three btn_chooseItem children as btn_0 to btn_2, a gold button, a
 * description text and a close button, all looked up by display index.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.LG_AIchat
{
    public class com_chatChoose : GComponent
    {
        public btn_chooseItem btn_0;
        public btn_chooseItem btn_1;
        public btn_chooseItem btn_2;
        public GButton btn_gold;
        public GTextField text_describe;
        public GButton btn_close;

        public const string URL = "ui://tksc66j2cv0e6";

        public static com_chatChoose CreateInstance()
        {
            return (com_chatChoose)UIPackage.CreateObject("LG_AIchat", "com_chatChoose");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The three choice buttons sit at indices 1 to 3 in order, and children 0 and 5 are
            // unbound. btn_chooseItem must be registered first or these casts throw.
            btn_0 = (btn_chooseItem)GetChildAt(1);
            btn_1 = (btn_chooseItem)GetChildAt(2);
            btn_2 = (btn_chooseItem)GetChildAt(3);
            btn_gold = (GButton)GetChildAt(4);
            text_describe = (GTextField)GetChildAt(6);
            btn_close = (GButton)GetChildAt(7);
        }
    }
}

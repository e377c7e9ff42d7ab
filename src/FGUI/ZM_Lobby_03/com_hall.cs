/*
 * Typed wrapper for the ZM_Lobby_03 hall component. After the base class has built its children
 * and controllers, ConstructFromXML caches the first controller and thirty-six children by
 * display-list index, some cast to this package's typed buttons. Those casts succeed only when
 * ZM_Lobby_03Binder.BindAll registered the types before the hall was created. Children 0, 1, 14
 * and 17 get no field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace FGUI.ZM_Lobby_03
{
    public class com_hall : GComponent
    {
        /// <summary>
        /// _State_a has no initializer and starts at 0, matching State_a; _State_b is set to 1 to
        /// match State_b.
        /// </summary>
        public int _State_a;
        public const int State_a = 0;
        public const int State_b = 1;
        public int _State_b = 1;
        public Controller state;
        public GLoader bg_loader;
        public btn_item_play btn_play10;
        public btn_item_play btn_play9;
        public btn_item_play btn_play8;
        public btn_item_play btn_play7;
        public btn_item_play btn_play6;
        public btn_item_play btn_play5;
        public btn_item_play btn_play4;
        public btn_item_play btn_play3;
        public btn_item_play btn_play2;
        public btn_item_play btn_play1;
        public GGroup panel;
        public GButton btn_setting;
        public GGraph bg_parent;
        public GTextField text_name;
        public GButton btn_head;
        public GButton btn_gold;
        public btn_play btn_play;
        public btn_play btn_play_1;
        public GButton btn_album;
        public GButton btn_secret;
        public GButton btn_vip;
        public GButton btn_live;
        public GButton btn_wheel;
        public btn_sign btn_sign;
        public GButton btn_wv;
        public GButton btn_shop;
        public btn_task_pass btn_pass;
        public GButton btn_three_day;
        public GButton btn_task;
        public GButton btn_noads;
        public GButton btn_record;
        public GButton btn_restore;
        public btn_egg btn_egg;
        public GGroup top_panel;
        public GButton btn_chat;
        public const string URL = "ui://gytj501copwg9";

        public static com_hall CreateInstance()
        {
            return (com_hall)UIPackage.CreateObject("ZM_Lobby_03", "com_hall");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            state = GetControllerAt(0);
            bg_loader = (GLoader)GetChildAt(2);
            // The level buttons run in reverse, so btn_playN sits at index 13 - N. For example,
            // btn_play10 is child 3, btn_play4 is child 9 and btn_play1 is child 12.
            btn_play10 = (btn_item_play)GetChildAt(3);
            btn_play9 = (btn_item_play)GetChildAt(4);
            btn_play8 = (btn_item_play)GetChildAt(5);
            btn_play7 = (btn_item_play)GetChildAt(6);
            btn_play6 = (btn_item_play)GetChildAt(7);
            btn_play5 = (btn_item_play)GetChildAt(8);
            btn_play4 = (btn_item_play)GetChildAt(9);
            btn_play3 = (btn_item_play)GetChildAt(10);
            btn_play2 = (btn_item_play)GetChildAt(11);
            btn_play1 = (btn_item_play)GetChildAt(12);
            // panel is a GGroup. In FairyGUI a group is its own display-list entry and the objects
            // it groups stay separate children, so it takes one index here.
            panel = (GGroup)GetChildAt(13);
            btn_setting = (GButton)GetChildAt(15);
            bg_parent = (GGraph)GetChildAt(16);
            text_name = (GTextField)GetChildAt(18);
            btn_head = (GButton)GetChildAt(19);
            btn_gold = (GButton)GetChildAt(20);
            // this. marks the field btn_play, which shares its name with the btn_play type it is
            // cast to; btn_sign and btn_egg below follow the same pattern.
            this.btn_play = (btn_play)GetChildAt(21);
            btn_play_1 = (btn_play)GetChildAt(22);
            btn_album = (GButton)GetChildAt(23);
            btn_secret = (GButton)GetChildAt(24);
            btn_vip = (GButton)GetChildAt(25);
            btn_live = (GButton)GetChildAt(26);
            btn_wheel = (GButton)GetChildAt(27);
            this.btn_sign = (btn_sign)GetChildAt(28);
            btn_wv = (GButton)GetChildAt(29);
            btn_shop = (GButton)GetChildAt(30);
            btn_pass = (btn_task_pass)GetChildAt(31);
            btn_three_day = (GButton)GetChildAt(32);
            btn_task = (GButton)GetChildAt(33);
            btn_noads = (GButton)GetChildAt(34);
            btn_record = (GButton)GetChildAt(35);
            btn_restore = (GButton)GetChildAt(36);
            this.btn_egg = (btn_egg)GetChildAt(37);
            top_panel = (GGroup)GetChildAt(38);
            // Index 39 is the highest bound, so the component must have at least 40 children or
            // this call fails.
            btn_chat = (GButton)GetChildAt(39);
        }
    }
}

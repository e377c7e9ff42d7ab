/*
 * Main game screen from ZM_Game_04 that, after the base build, caches controller 0 as gift_switch
 * and twenty-three children by position, from the background image at 0 to the look-ad button at
 * 23. Most children are typed only as GButton, but btn_pass, com_stage, btn_add, the three prop
 * buttons and btn_look_ad use package classes, so those casts depend on ZM_Game_04Binder having
 * run first.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace FGUI.ZM_Game_04
{
    public class com_game: GComponent
    {
        public Controller gift_switch;
        public GImage bg;
        public GButton btn_head;
        public btn_battle btn_pass;
        public GButton btn_three_day;
        public GButton btn_game_menu;
        public com_state com_stage;
        public GButton btn_gold;
        public GButton btn_record;
        public GButton btn_noads;
        public GButton btn_live;
        public GButton btn_vip;
        public GButton btn_album;
        public GButton btn_chat;
        public GButton btn_wv;
        public GGroup group_;
        public GComponent slot;
        public GGraph out_parent;
        public GButton btn_secret;
        public btn_add btn_add;
        public btn_prop btn_back;
        public btn_prop btn_remove;
        public btn_prop btn_refresh;
        public btn_look_ad btn_look_ad;
        public const string URL = "ui://g3iqdlgcopwgw";

        public static com_game CreateInstance()
        {
            return (com_game)UIPackage.CreateObject("ZM_Game_04", "com_game");
        }

        public override void ConstructFromXML(XML xml)
        {
            // Must come first so the children, the controller and any bound subclasses already
            // exist when the lookups run.
            base.ConstructFromXML(xml);

            this.gift_switch = this.GetControllerAt(0);
            this.bg = (GImage)this.GetChildAt(0);
            this.btn_head = (GButton)this.GetChildAt(1);
            this.btn_pass = (btn_battle)this.GetChildAt(2);
            this.btn_three_day = (GButton)this.GetChildAt(3);
            this.btn_game_menu = (GButton)this.GetChildAt(4);
            this.com_stage = (com_state)this.GetChildAt(5);
            this.btn_gold = (GButton)this.GetChildAt(6);
            this.btn_record = (GButton)this.GetChildAt(7);
            this.btn_noads = (GButton)this.GetChildAt(8);
            this.btn_live = (GButton)this.GetChildAt(9);
            this.btn_vip = (GButton)this.GetChildAt(10);
            this.btn_album = (GButton)this.GetChildAt(11);
            this.btn_chat = (GButton)this.GetChildAt(12);
            this.btn_wv = (GButton)this.GetChildAt(13);
            // Index 14 is skipped and left unnamed; from here on, inserting a child earlier in the
            // package shifts every later index.
            this.group_ = (GGroup)this.GetChildAt(15);
            this.slot = (GComponent)this.GetChildAt(16);
            this.out_parent = (GGraph)this.GetChildAt(17);
            this.btn_secret = (GButton)this.GetChildAt(18);
            this.btn_add = (btn_add)this.GetChildAt(19);
            // btn_back, btn_remove and btn_refresh share the btn_prop class and differ only by
            // position, 20, 21 and 22.
            this.btn_back = (btn_prop)this.GetChildAt(20);
            this.btn_remove = (btn_prop)this.GetChildAt(21);
            this.btn_refresh = (btn_prop)this.GetChildAt(22);
            this.btn_look_ad = (btn_look_ad)this.GetChildAt(23);
        }
    }
}

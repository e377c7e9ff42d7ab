namespace GartaZa
{
    /// <summary>
    /// FairyGUI包名, one constant per package; each value is the package name itself.
    /// </summary>
    public static class PackName
    {
        public const string Arrow_Theme = "Arrow_Theme";
        public const string Arrow_game = "Arrow_game";
        public const string Egg_20 = "Egg_20";
        public const string GameResult_08 = "GameResult_08";
        public const string LG_AIchat = "LG_AIchat";
        public const string LG_Common = "LG_Common";
        public const string LG_End = "LG_End";
        public const string LG_LuckyGift = "LG_LuckyGift";
        public const string LG_Unlock = "LG_Unlock";
        public const string LG_Vip = "LG_Vip";
        public const string LG_albums = "LG_albums";
        public const string LG_live = "LG_live";
        public const string LG_secretAlbums = "LG_secretAlbums";
        public const string ZM_AddCell_12 = "ZM_AddCell_12";
        public const string ZM_Coins_101 = "ZM_Coins_101";
        public const string ZM_Common_01 = "ZM_Common_01";
        public const string ZM_EMail_20 = "ZM_EMail_20";
        public const string ZM_Fx_502 = "ZM_Fx_502";
        public const string ZM_GameResult_08 = "ZM_GameResult_08";
        public const string ZM_Game_04 = "ZM_Game_04";
        public const string ZM_H5_15 = "ZM_H5_15";
        public const string ZM_Img_02 = "ZM_Img_02";
        public const string ZM_Loading_25 = "ZM_Loading_25";
        public const string ZM_Lobby_03 = "ZM_Lobby_03";
        public const string ZM_Login_05 = "ZM_Login_05";
        public const string ZM_NetIdle_22 = "ZM_NetIdle_22";
        public const string ZM_Novice_21 = "ZM_Novice_21";
        public const string ZM_Pack_16 = "ZM_Pack_16";
        public const string ZM_Pass_14 = "ZM_Pass_14";
        public const string ZM_Petty = "ZM_Petty";
        public const string ZM_Privacy_24 = "ZM_Privacy_24";
        public const string ZM_Prop_09 = "ZM_Prop_09";
        public const string ZM_Reward_10 = "ZM_Reward_10";
        public const string ZM_Setting_07 = "ZM_Setting_07";
        public const string ZM_Sign_06 = "ZM_Sign_06";
        public const string ZM_Tab_19 = "ZM_Tab_19";
        public const string ZM_Tasks_13 = "ZM_Tasks_13";
        public const string ZM_Toast_23 = "ZM_Toast_23";
        public const string ZM_Turntable_11 = "ZM_Turntable_11";
        public const string ZM_store_17 = "ZM_store_17";
        public const string bkg_jilu = "bkg_jilu";
        public const string bkg_reward_new = "bkg_reward_new";
        public const string threeDaysGift = "threeDaysGift";
        public const string tixian = "tixian";
    }
}

namespace GartaZa
{
    /// <summary>
    /// 特效类型. The member name is the effect's asset name. Values below 100 are Spine effects
    /// ("Effect.spine.&lt;name&gt;", pooled as their SkeletonAnimation); values from 100 are
    /// particle effects ("Effect.sys.&lt;name&gt;").
    /// </summary>
    public enum Fx_Type
    {
        fx_win = 0,
        fx_winstar = 1,
        fx_broad = 2,
        fx_btn_album = 3,
        fx_btn_live = 4,
        fx_btn_secret = 5,
        fx_btn_vip = 6,
        fx_btnchat = 7,
        fx_chatunlock = 8,
        fx_chatunlock1 = 9,
        fx_chatunlock2 = 10,
        fx_egg = 11,
        fx_egg_light = 12,
        fx_first_reward = 13,
        fx_hand_pre = 14,
        fx_login = 15,
        fx_login_btn = 16,
        fx_play_button = 17,
        fx_proplight = 18,
        fx_saving = 19,
        fx_secret_girl = 20,
        fx_three_gift = 21,
        fx_wheel = 22,
        gamwin = 23,

        fx_ui_jinbi_click = 100,
    }
}

using PrivoVel.NetKit;

/// <summary>
/// Keys of the ad, purchase and unlock tracking events, registered with TrackEvent and
/// TrackProperty so that TrackKit.SendEvent accepts them.
/// </summary>
public static class ADEventTrack
{
    /// <summary>
    /// Static readonly fields, so each Register call runs once, at or before the first use of the
    /// class, and the field keeps what Register returned for that name.
    /// </summary>
    public static readonly string Event = TrackEvent.Register("ADEvent");
    public static readonly string MaxPayEvent = TrackEvent.Register("MaxPayEvent");
    public static readonly string IOS_Pay_Event = TrackEvent.Register("IOS_Pay_Event");
    public static readonly string WithdrawEvent = TrackEvent.Register("WithdrawEvent");
    public static readonly string Coinsbuy = TrackEvent.Register("Coinsbuy");
    public static readonly string SecretAlbums = TrackEvent.Register("SecretAlbums");
    public static readonly string Special = TrackEvent.Register("Special");
    public static readonly string Live = TrackEvent.Register("Live");
    public static readonly string VipLevel = TrackEvent.Register("VipLevel");
    public static readonly string Chat = TrackEvent.Register("Chat");
    public static readonly string VipLive = TrackEvent.Register("VipLive");
    public static readonly string VipSecretAlbums = TrackEvent.Register("VipSecretAlbums");
    public static readonly string Subscription = TrackEvent.Register("Subscription");

    /// <summary>
    /// Property keys go through TrackProperty, not TrackEvent. The string passed to Register is
    /// what gets registered, not the field name, so a field can be renamed freely, but changing its
    /// string registers a different key.
    /// </summary>
    public static class Property
    {
        public static readonly string FinishAdNumber = TrackProperty.Register("FinishAdNumber");
        public static readonly string WatchAdNumber = TrackProperty.Register("WatchAdNumber");
        public static readonly string WithdrawCash = TrackProperty.Register("WithdrawCash");
        public static readonly string WithdrawMessage = TrackProperty.Register("WithdrawMessage");
        public static readonly string afterRewardAdEnd = TrackProperty.Register("afterRewardAdEnd");
        public static readonly string afterRewardAdShow = TrackProperty.Register("afterRewardAdShow");
        public static readonly string buy_one_click = TrackProperty.Register("buy_one_click");
        public static readonly string buy_one_show = TrackProperty.Register("buy_one_show");
        public static readonly string buy_one_success = TrackProperty.Register("buy_one_success");
        public static readonly string chat_coin = TrackProperty.Register("chat_coin");
        public static readonly string chat_sub = TrackProperty.Register("chat_sub");
        public static readonly string chat_unclock = TrackProperty.Register("chat_unclock");
        public static readonly string download = TrackProperty.Register("download");
        public static readonly string first_pack_show = TrackProperty.Register("first_pack_show");
        public static readonly string gift_show = TrackProperty.Register("gift_show");
        /// <summary>
        /// A complete key, registered without the prefix flag and apart from the gold_click_ prefix
        /// below.
        /// </summary>
        public static readonly string gold_click_ad = TrackProperty.Register("gold_click_ad");
        public static readonly string live_coin = TrackProperty.Register("live_coin");
        public static readonly string live_play = TrackProperty.Register("live_play");
        public static readonly string live_sub = TrackProperty.Register("live_sub");
        public static readonly string live_unclock = TrackProperty.Register("live_unclock");
        public static readonly string lucky_gift_click = TrackProperty.Register("lucky_gift_click");
        public static readonly string lucky_gift_receive = TrackProperty.Register("lucky_gift_receive");
        public static readonly string master_pass_click = TrackProperty.Register("master_pass_click");
        public static readonly string master_pass_receive = TrackProperty.Register("master_pass_receive");
        public static readonly string master_pass_show = TrackProperty.Register("master_pass_show");
        public static readonly string remove_ad_click = TrackProperty.Register("remove_ad_click");
        public static readonly string remove_ad_receive = TrackProperty.Register("remove_ad_receive");
        public static readonly string secret_albums_unclock = TrackProperty.Register("secret_albums_unclock");
        public static readonly string secret_coin = TrackProperty.Register("secret_coin");
        public static readonly string secret_play = TrackProperty.Register("secret_play");
        public static readonly string secret_sub = TrackProperty.Register("secret_sub");
        public static readonly string secret_unlock = TrackProperty.Register("secret_unlock");
        public static readonly string shop_show = TrackProperty.Register("shop_show");
        public static readonly string speciallevel = TrackProperty.Register("speciallevel");
        public static readonly string speciallevelcoin = TrackProperty.Register("speciallevelcoin");
        public static readonly string speciallevelvideo = TrackProperty.Register("speciallevelvideo");
        public static readonly string three_days_gift_buy_success = TrackProperty.Register("three_days_gift_buy_success");
        public static readonly string three_days_gift_click = TrackProperty.Register("three_days_gift_click");
        public static readonly string three_days_gift_show = TrackProperty.Register("three_days_gift_show");
        public static readonly string unlock_secretAlbums_resources = TrackProperty.Register("unlock_secretAlbums_resources");
        public static readonly string unlock_svip = TrackProperty.Register("unlock_svip");
        public static readonly string unlock_vip = TrackProperty.Register("unlock_vip");
        /// <summary>
        /// The plain key. vip_live_unclock_ below is a separate registration with the prefix flag;
        /// vip_secret_albums_unclock and vip_secret_albums_unclock_ are likewise two keys.
        /// </summary>
        public static readonly string vip_live_unclock = TrackProperty.Register("vip_live_unclock");
        public static readonly string vip_secret_albums_unclock = TrackProperty.Register("vip_secret_albums_unclock");
        public static readonly string vip_show_page = TrackProperty.Register("vip_show_page");
        public static readonly string viplevel = TrackProperty.Register("viplevel");
        public static readonly string viplevelcoin = TrackProperty.Register("viplevelcoin");
        public static readonly string viplevelsub = TrackProperty.Register("viplevelsub");
        /// <summary>
        /// Three separate plain keys, not one prefix with a number appended.
        /// </summary>
        public static readonly string withdraw_cash1 = TrackProperty.Register("withdraw_cash1");
        public static readonly string withdraw_cash2 = TrackProperty.Register("withdraw_cash2");
        public static readonly string withdraw_cash3 = TrackProperty.Register("withdraw_cash3");

        // Prefixes: the caller appends an index or a product slot, e.g. gold_click_ + "2".
        public static readonly string gold_click_ = TrackProperty.Register("gold_click_", true);
        /// <summary>
        /// The second argument true marks a prefix; every field from here to the end of Property is
        /// registered that way.
        /// </summary>
        public static readonly string shop_receive_ = TrackProperty.Register("shop_receive_", true);
        public static readonly string secret_albums_click_ = TrackProperty.Register("secret_albums_click_", true);
        public static readonly string secret_albums_success_ = TrackProperty.Register("secret_albums_success_", true);
        public static readonly string secret_albums_show = TrackProperty.Register("secret_albums_show", true);
        public static readonly string vip_click_ = TrackProperty.Register("vip_click_", true);
        public static readonly string vip_success_ = TrackProperty.Register("vip_success_", true);
        public static readonly string vip_live_unclock_ = TrackProperty.Register("vip_live_unclock_", true);
        public static readonly string vip_secret_albums_unclock_ = TrackProperty.Register("vip_secret_albums_unclock_", true);
    }

    /// <summary>
    /// Rewarded-video placement names.
    /// </summary>
    public static class Ad
    {
        /// <summary>
        /// Plain constants, not registered with TrackEvent or TrackProperty. Being const, their
        /// values are compiled into every caller, so changing one needs those callers rebuilt.
        /// </summary>
        public const string LevelWatchAd = "LevelWatchAd";
        public const string reward_OpeningDollarBills = "reward_OpeningDollarBills";
        public const string taskWatchAd = "taskWatchAd";
    }
}

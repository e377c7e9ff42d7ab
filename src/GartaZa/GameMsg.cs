/*
 * Gives each game event a uint id by incrementing the private counter Cursor_BASE in every field
 * initializer. C# runs static initializers in textual order, so OpenGame gets 1, the next field 2,
 * and so on down to refreshGift. Moving, inserting or deleting a field renumbers every field after
 * it. Some ids are readonly and some are plain static fields. The ids are unique only within
 * GameMsg, because CtrlMsg starts its own Cursor_BASE count from 1 as well.
 */
namespace GartaZa
{
    public static class GameMsg
    {
        public const string NAME = "GameMsg";
        public const uint BASE = 0;

        /// <summary>
        /// 打开游戏
        /// </summary>
        public static readonly uint OpenGame = ++Cursor_BASE;

        /// <summary>
        /// Each ++ is a pre-increment, so this field is one above OpenGame, which makes it 2.
        /// </summary>
        public static readonly uint Update111Completed = ++Cursor_BASE;

        public static readonly uint BackMainScene = ++Cursor_BASE;

        /// <summary>
        /// In a multi-declarator statement the declarators are initialized left to right, so
        /// Update101Completed gets 4 and Update102 gets 5.
        /// </summary>
        public static readonly uint Update101Completed = ++Cursor_BASE,

        /// <summary>
        /// 请求金砖
        /// </summary>
        Update102 = ++Cursor_BASE;

        /// <summary>
        /// slot的币
        /// </summary>
        public static uint Slot_refresh = ++Cursor_BASE,

        Remake_state = ++Cursor_BASE;

        /// <summary>
        /// 兑换成功
        /// </summary>
        public static readonly uint MakeupSuccess = ++Cursor_BASE,

        Update102Completed = ++Cursor_BASE;

        //主界面刷新权益专属对象
        public static uint PaySuccess = ++Cursor_BASE,
        // 看广告
        Ad_success = ++Cursor_BASE,
        /// <summary>
        /// 热更新大小
        /// </summary>
        UpdateHotFixMax = ++Cursor_BASE,
        /// <summary>
        /// 热更新进度
        /// </summary>
        UpdateHotFixProgress = ++Cursor_BASE;

        /// <summary>
        /// 刷新兑换UI
        /// </summary>
        public static readonly uint RefreshMakeupData = ++Cursor_BASE;

        /// <summary>
        /// 刷新金币
        /// </summary>
        public static uint Gold_refresh = ++Cursor_BASE,
        /// <summary>
        /// 灯饰界面刷新
        /// </summary>
        Sheep_item_refresh = ++Cursor_BASE,
        // 抽卡
        card_click = ++Cursor_BASE,
        // 更新兑换券
        UpdateCurrency102 = ++Cursor_BASE,
        // 刷新礼盒广告任务
        RefreshADTask = ++Cursor_BASE;

        // 发礼品盒奖励
        public static readonly uint GetReward = ++Cursor_BASE,
        // 流程结算
        ProcessReward = ++Cursor_BASE,
        // 免费领取刷新
        Update101 = ++Cursor_BASE,
        // 免费兑换确认界面关闭
        MakeUpConfirmUIClosed = ++Cursor_BASE,
        // 刷新海星余额
        Update111 = ++Cursor_BASE;

        /// <summary>
        /// This list continues the same count. Adding an event at the end of the class keeps every
        /// earlier id unchanged.
        /// </summary>
        public static uint reset_game = ++Cursor_BASE,
        GetTaskReward = ++Cursor_BASE,

        pack_close = ++Cursor_BASE,

        RefreshRedDot = ++Cursor_BASE,

        resetH5progress = ++Cursor_BASE,
        RefreshGame = ++Cursor_BASE,
        // 奖励界面关闭
        RewardUIClosed = ++Cursor_BASE,
        H5ViewClickBtn = ++Cursor_BASE,

        IAP_PAY_SUCCESS = ++Cursor_BASE,
        ExitGame = ++Cursor_BASE,

        UpdateNoads = ++Cursor_BASE,
        // 网络重连
        Network_reconnection = ++Cursor_BASE,
        // 复活相关
        resurgence = ++Cursor_BASE,

        resurgence_close = ++Cursor_BASE,

        RefreshSaveingPot = ++Cursor_BASE,

        hideBroadCast = ++Cursor_BASE,
        showBroadCast = ++Cursor_BASE,
        updateRecordList = ++Cursor_BASE,
        //三日礼包关闭
        ThreeDaysGiftUIClose = ++Cursor_BASE,
        //翻倍领取界面关闭
        rewardMul_close = ++Cursor_BASE,

        RefreshConfig = ++Cursor_BASE,
        UnlockLevelsuccess = ++Cursor_BASE,

        /// <summary>
        /// 章节概念图卡片生成
        /// </summary>
        creatCARD = ++Cursor_BASE,
        /// <summary>
        /// 直播集合变化
        /// </summary>
        LiveChange = ++Cursor_BASE,

        /// <summary>
        /// 直播详情关闭
        /// </summary>
        liveDetailClose = ++Cursor_BASE,
        /// <summary>
        /// 解锁secret成功
        /// </summary>
        UnlockSecretSuccess = ++Cursor_BASE,
        UnlockAlbums = ++Cursor_BASE,
        BuyVip = ++Cursor_BASE,
        //章节结束
        CheckEnd = ++Cursor_BASE,

        AddChatNum = ++Cursor_BASE,
        Setbg = ++Cursor_BASE,

        //直播节目加载完
        liveVideoLoaded = ++Cursor_BASE,

        //发送日志
        sendLog = ++Cursor_BASE,

        //切换皮肤
        ThemeChange = ++Cursor_BASE,

        UpdateSpeed = ++Cursor_BASE,
        UseProps = ++Cursor_BASE,
        StopArrowTouch = ++Cursor_BASE, 
        refreshGift = ++Cursor_BASE;

        /// <summary>
        /// This field is declared last, so its initializer runs after all the increments above and
        /// resets the counter to 0. The ids already assigned keep their values, and the first
        /// increment started from the field's default value of 0.
        /// </summary>
        private static uint Cursor_BASE = 0;
    }
}

namespace GartaZa
{
    /// <summary>
    /// Message IDs are assigned by static initializers in the order they are written. Inserting a
    /// line shifts every ID after it.
    /// </summary>
    public static class CtrlMsg
    {
        public const string NAME = "CtrlMsg";
        public const uint BASE = 0;
        /// <summary>
        /// The logic counter starts at 200000, so NewDays is 200001 and NewConfigRead is 200012.
        /// </summary>
        private static uint CtrlMsgLogic = 200000;

        /// <summary>
        /// These fields are mutable statics, unlike the readonly groups.
        /// </summary>
        public static uint NewDays = ++CtrlMsgLogic,
        WatchVideoFinish = ++CtrlMsgLogic,
        ConsumeResources = ++CtrlMsgLogic,
        GameNewDays = ++CtrlMsgLogic,
        WatchIntVideoFinish = ++CtrlMsgLogic;

        /// <summary>
        /// Preferences初始化完成
        /// </summary>
        public static readonly uint Preferences_InitComplete = ++CtrlMsgLogic,
        /// <summary>
        /// Game_Start触发之前
        /// </summary>
        Game_StartBefore = ++CtrlMsgLogic,
        /// <summary>
        /// 模块开关数值变化了
        /// </summary>
        Module_GiftSwitchChange = ++CtrlMsgLogic,
        /// <summary>
        /// 网页更新事件
        /// </summary>
        Webview_PageState = ++CtrlMsgLogic,
        /// <summary>
        /// 网页更新事件
        /// </summary>
        Webview_PageFinish = ++CtrlMsgLogic,
        /// <summary>
        /// 网页打开
        /// </summary>
        Webview_Open = ++CtrlMsgLogic;

        /// <summary>
        /// This belongs to the same counter and falls between Webview_Open and NewConfigRead.
        /// </summary>
        public static uint ServerNewDays = ++CtrlMsgLogic;

        /// <summary>
        /// 新配置读取
        /// </summary>
        public static readonly uint NewConfigRead = ++CtrlMsgLogic;

        // ------------------
        // Cursor Base Action
        // ------------------
        private static uint Cursor_BASE = 0;
        /// <summary>
        /// Login流程执行成功
        /// </summary>
        public static readonly uint Login_Succeed = ++Cursor_BASE;

        /// <summary>
        /// Game_Start启动之前
        /// </summary>
        public static readonly uint Game_StartReady = ++Cursor_BASE,

        /// <summary>
        /// 发布Game_Start
        /// </summary>
        Game_Start = ++Cursor_BASE;

        /// <summary>
        /// 打开购买页
        /// </summary>
        public static readonly uint open_wb = ++Cursor_BASE;
    }
}

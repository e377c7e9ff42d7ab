namespace GartaZa
{
    /// <summary>
    /// App层消息, sent on AppDispatcher. IDs count from 10000, apart from the other message
    /// groups; the cursor is declared first because static fields are set in textual order.
    /// </summary>
    public static class AppMsg
    {
        private static uint AppMsgLogic = 10000;

        /// <summary>
        /// App的Manager注册(服务器配置)
        /// </summary>
        public static readonly uint AppManagerRegister = ++AppMsgLogic;

        /// <summary>
        /// UI管理器初始化完成
        /// </summary>
        public static readonly uint InitUIMgr = ++AppMsgLogic;

        /// <summary>
        /// 配置加载完成, 进入登录
        /// </summary>
        public static readonly uint LoginInit = ++AppMsgLogic;

        /// <summary>
        /// 重新初始化资源
        /// </summary>
        public static readonly uint UI_LoadingInitAsset = ++AppMsgLogic;

        /// <summary>
        /// 显示加载界面
        /// </summary>
        public static readonly uint UI_DisplayLoadingUI = ++AppMsgLogic;

        /// <summary>
        /// 隐藏加载界面
        /// </summary>
        public static readonly uint UI_HideLoadingUI = ++AppMsgLogic;

        /// <summary>
        /// App失去焦点
        /// </summary>
        public static readonly uint App_Focus_False = ++AppMsgLogic;

        /// <summary>
        /// App退出
        /// </summary>
        public static readonly uint App_Quit = ++AppMsgLogic;
    }
}

namespace GartaZa
{
    /// <summary>
    /// 主线程消息: what the engine reports on the main thread, sent on AppDispatcher. IDs count
    /// from 20000, apart from AppMsg.
    /// </summary>
    public static class MainThreadMsg
    {
        private static uint MainThreadMsgLogic = 20000;

        /// <summary>
        /// App获得焦点
        /// </summary>
        public static readonly uint App_Focus_True = ++MainThreadMsgLogic;
    }
}

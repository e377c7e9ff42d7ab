namespace GartaZa
{
    /// <summary>
    /// Server message IDs count from 100000, so GetConfig is 100001 and NotNetwork is 100005.
    /// </summary>
    public class NetworkMsg
    {
        #region ===== 公共消息 =====
        /// <summary>
        /// 服务器消息根编号
        /// </summary>
        private static uint MsgRootLogic = 100000;
        /// <summary>
        /// 获取配置
        /// </summary>
        public static uint GetConfig = ++MsgRootLogic;
        /// <summary>
        /// 登录
        /// </summary>
        public static uint Login = ++MsgRootLogic;
        /// <summary>
        /// 存入存局数据
        /// </summary>
        public static uint SavePlayData = ++MsgRootLogic;
        /// <summary>
        /// 存入存局数据
        /// </summary>
        public static uint GetPlayData = ++MsgRootLogic;
        /// <summary>
        /// 断网
        /// </summary>
        public static uint NotNetwork = ++MsgRootLogic;
        #endregion
    }
}

namespace GartaZa
{
    /// <summary>
    /// UI层级, from the bottom up: each layer is a component under GRoot, added in this order, so
    /// a window on a later layer is drawn over every window on an earlier one.
    /// </summary>
    public enum UILayerType
    {
        /// <summary>
        /// 背景
        /// </summary>
        Background,

        /// <summary>
        /// 底层 (游戏面板)
        /// </summary>
        Bottom,

        /// <summary>
        /// 普通界面
        /// </summary>
        Normal,

        /// <summary>
        /// 置顶的普通界面
        /// </summary>
        Top,

        /// <summary>
        /// 弹窗
        /// </summary>
        Popup,

        /// <summary>
        /// 动画 (飞金币, 特效)
        /// </summary>
        Animation,

        /// <summary>
        /// 最高层
        /// </summary>
        Highest,

        /// <summary>
        /// 加载
        /// </summary>
        Loading,

        /// <summary>
        /// 提示
        /// </summary>
        Tips,
    }
}

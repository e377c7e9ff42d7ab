/// <summary>
/// 存钱罐任务状态
/// </summary>
public enum SaveingPotTaskStatus : int
{
    /// <summary>
    /// 任务页面
    /// </summary>
    None = 0,
    /// <summary>
    /// 还未成功领取奖励
    /// </summary>
    Task = 1,
    /// <summary>
    /// 领取成功
    /// </summary>
    Inline = 2,
    /// <summary>
    /// 票金额打包
    /// </summary>
    ticket = 3,
    /// <summary>
    /// 领取码界面
    /// </summary>
    code = 4,
    /// <summary>
    /// A savings pot just added; the same value as None.
    /// </summary>
    InitStatus = None
}

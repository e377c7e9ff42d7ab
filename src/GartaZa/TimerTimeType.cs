namespace GartaZa
{
    /// <summary>
    /// 计时器使用的时间
    /// </summary>
    public enum TimerTimeType
    {
        /// <summary>
        /// 受Time.timeScale影响 (Time.deltaTime)
        /// </summary>
        Scaled,

        /// <summary>
        /// 不受Time.timeScale影响 (Time.unscaledDeltaTime)
        /// </summary>
        Unscaled,
    }
}

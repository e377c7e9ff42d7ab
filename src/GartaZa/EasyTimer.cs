namespace GartaZa
{
    /// <summary>
    /// 简单计时器: a Timer used for one-off delays (AddTimer(seconds, callback)).
    /// </summary>
    public class EasyTimer : Timer
    {
    }
}

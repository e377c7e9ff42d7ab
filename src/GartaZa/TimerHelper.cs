namespace GartaZa
{
    /// <summary>
    /// 计时器入口
    /// mEasy is the shared simple timer, made by TimerIManager on first use (after its Init) and
    /// driven by unscaled frame time.
    /// </summary>
    public static class TimerHelper
    {
        private static EasyTimer easyTimer;

        public static EasyTimer mEasy
        {
            get
            {
                if (easyTimer == null)
                {
                    easyTimer = TimerIManager.Instance.CreateSimpleTimer("Easy", TimerTimeType.Unscaled);
                }

                return easyTimer;
            }
        }
    }
}

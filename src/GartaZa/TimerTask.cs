using System;

namespace GartaZa
{
    /// <summary>
    /// 计时任务, the handle a timer returns. The callback runs each time the interval has passed,
    /// repeatCount times (0 or less: until cancelled).
    /// </summary>
    public class TimerTask
    {
        public float interval;

        public int repeatCount;

        public Action callback;

        public float elapsed;

        public int runCount;

        public bool IsCancelled { get; private set; }

        public bool IsDone
        {
            get { return IsCancelled || (repeatCount > 0 && runCount >= repeatCount); }
        }

        public void Cancel()
        {
            IsCancelled = true;
        }

        /// <summary>
        /// Advances the task by deltaTime and runs its callback once per full interval passed.
        /// </summary>
        public void Tick(float deltaTime)
        {
            elapsed += deltaTime;
            while (!IsDone && elapsed >= interval)
            {
                elapsed -= interval;
                runCount++;
                callback?.Invoke();
                if (interval <= 0f)
                {
                    break;
                }
            }
        }
    }
}

using System;

namespace GartaZa
{
    /// <summary>
    /// 计时任务, the handle a timer returns. The callback runs once, when the interval has passed.
    /// </summary>
    public class TimerTask
    {
        public float interval;

        public Action callback;

        public float elapsed;

        public bool IsDone { get; private set; }

        /// <summary>
        /// Advances the task by deltaTime and runs its callback once the interval has passed.
        /// </summary>
        public void Tick(float deltaTime)
        {
            elapsed += deltaTime;
            if (!IsDone && elapsed >= interval)
            {
                IsDone = true;
                callback?.Invoke();
            }
        }
    }
}

/*
 * Rate limiter on Time.time: Execute runs the action only once the interval has passed since the
 * last run. Other calls are dropped, not queued.
 */
using System;
using UnityEngine;

namespace GartaZa
{
    public class Throttle
    {
        private float _lastTime;
        private readonly float _interval;

        public Throttle(float intervalSeconds)
        {
            _interval = intervalSeconds;
            _lastTime = -intervalSeconds; // 确保第一次可以立即执行
        }

        public void Execute(Action action)
        {
            // With an interval of 0.5, a run at 1.0 means a call at 1.3 is skipped and a call at
            // 1.5 runs.
            if (Time.time - _lastTime >= _interval)
            {
                _lastTime = Time.time;
                action?.Invoke();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 计时器组件
    /// Runs its tasks in Update with scaled or unscaled frame time (SetTimer). A task added while
    /// the tasks run starts counting in the next frame.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        public string timerName;

        public TimerTimeType timeType = TimerTimeType.Scaled;

        private readonly List<TimerTask> tasks = new List<TimerTask>();

        public void SetTimer(string name, TimerTimeType type)
        {
            timerName = name;
            timeType = type;
        }

        /// <summary>
        /// Runs callback once, after seconds.
        /// </summary>
        public TimerTask AddTimer(float seconds, Action callback)
        {
            TimerTask task = new TimerTask
            {
                interval = seconds,
                callback = callback,
            };
            tasks.Add(task);
            return task;
        }

        private void Update()
        {
            if (tasks.Count == 0)
            {
                return;
            }

            float deltaTime = timeType == TimerTimeType.Scaled ? Time.deltaTime : Time.unscaledDeltaTime;
            foreach (TimerTask task in tasks.ToArray())
            {
                if (task.IsDone)
                {
                    continue;
                }

                try
                {
                    task.Tick(deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            tasks.RemoveAll(task => task.IsDone);
        }
    }
}

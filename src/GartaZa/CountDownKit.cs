/*
 * Runs a countdown in whole seconds that redraws bound text and a progress bar, and fires
 * callbacks at chosen remaining values and when it reaches zero. Callers chain the Set methods and
 * then call Start. Start records an end time from the server clock and runs a repeating DOTween
 * delayed call. Each tick, and each ConsumeTime call, lowers leftTime and redraws the view, then
 * either stops and raises the completion event or checks the trigger table. Pause, Resume and Stop
 * all act on that one tween, and OnDestroy drops the bound views and callbacks.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;

namespace GartaZa
{
    public class CountDownKit
    {
        /// <summary>
        /// countDownTime is the full length, kept so it can become the bar's max. leftTime is what
        /// remains; it is the value that is displayed and the key used for trigger lookups.
        /// </summary>
        private int countDownTime = 0;
        private int leftTime = 0;
        private GTextField textGComponent = null;
        private GProgressBar barGComponent = null;
        private Text textComponent = null;
        private CountDownType countDownType = CountDownType.Default;
        private Tween timer = null;
        private Action onCompletedEvent = null;
        /// <summary>
        /// Server time in seconds at which the countdown should end, set in Start. ConsumeTime does
        /// not move it, so the server check in a tick still uses the end computed at Start.
        /// </summary>
        private long endTime = 0;
        /// <summary>
        /// Callbacks keyed by a remaining-seconds value. OnTrigger runs the one whose key equals
        /// leftTime after a step that did not finish the countdown.
        /// </summary>
        private Dictionary<int, Action> onTriggerEventDict = new();
        /// <summary>
        /// When true, each tick also compares the server clock with endTime, so time that passes
        /// while the tween is paused still counts.
        /// </summary>
        private bool isDependenceServerTime = true;
        /// <summary>
        /// Seconds between ticks, and also the amount each tick takes off leftTime. For example,
        /// SetTime(5) with interval 2 gives leftTime 5, 3, 1, -1, and the last tick completes.
        /// </summary>
        public int interval = 1;


        /// <summary>
        /// Also resets leftTime, so calling it again before Start begins from the new length.
        /// </summary>
        public CountDownKit SetTime(int second)
        {
            this.countDownTime = second;
            this.leftTime = this.countDownTime;
            return this;
        }


        public CountDownKit SetCountDownType(CountDownType countDownType)
        {
            this.countDownType = countDownType;
            return this;
        }


        public CountDownKit SetText(GTextField gText)
        {
            this.textComponent = null;
            this.textGComponent = gText;
            return this;
        }


        public CountDownKit SetBar(GProgressBar gProgressBar)
        {
            this.barGComponent = null;
            this.barGComponent = gProgressBar;
            return this;
        }


        public void Start()
        {
            // The timestamp is divided by 1000, so it is treated as milliseconds. For example,
            // 5000000 ms with leftTime 60 gives endTime 5060.
            long resTime = BaseInterfaceManager<DateTimeManager>.Instance.GetServerCurrTimestamp();
            this.endTime = (int)(resTime / 1000) + leftTime;
            // Draws the starting value at once, before the first interval has passed.
            this.UpdateView();
            // SetLoops(-1) repeats the delayed call every interval seconds with no end, so only
            // Stop, which kills the tween, ends it.
            timer = DOVirtual.DelayedCall(interval, () =>
            {
                this.leftTime -= interval;
                if (isDependenceServerTime)
                {
                    long curTime = BaseInterfaceManager<DateTimeManager>.Instance.GetServerCurrTimestamp() / 1000;
                    // Once the server clock reaches endTime, leftTime is forced to 0 even if fewer
                    // ticks ran, for example after a long Pause.
                    if (endTime <= curTime)
                        leftTime = 0;
                }

                this.UpdateView();
                if (this.leftTime <= 0)
                {
                    // Stop runs before OnCompleted, so the completion handler runs with the tween
                    // already killed.
                    this.Stop();
                    this.OnCompleted();
                }
                else
                {
                    this.OnTrigger();
                }
            }).SetLoops(-1);
        }

        private void UpdateView()
        {
            this.UpdateText();
            this.UpdateBar();
        }


        public void Pause()
        {
            if (this.timer != null)
            {
                this.timer.Pause();
            }
        }


        public void Resume()
        {
            if (this.timer != null)
            {
                this.timer.Play();
            }
        }


        public void Stop()
        {
            // IsActive keeps Kill from being called on a tween DOTween has already killed.
            if (this.timer != null && this.timer.IsActive())
            {
                this.timer?.Kill();
            }
        }


        public void OnDestroy()
        {
            this.Stop();
            this.leftTime = 0;
            this.textGComponent = null;
            this.textComponent = null;
            this.onTriggerEventDict = null;
            this.onCompletedEvent = null;
        }

        /// <summary>
        /// Takes an outside amount off leftTime at once, with the same finish or trigger handling
        /// as a tick. For example, leftTime 30 and consumeTime 40 gives -10, which stops the
        /// countdown and completes it.
        /// </summary>
        public void ConsumeTime(int consumeTime)
        {
            this.leftTime -= consumeTime;
            this.UpdateView();
            if (this.leftTime <= 0)
            {
                this.Stop();
                this.OnCompleted();
            }
            else
                this.OnTrigger();
        }

        private void OnTrigger()
        {
            // Exact match only, so a key is hit only if leftTime lands on it. Counting from 5 with
            // interval 2, a key of 4 never fires.
            if (this.onTriggerEventDict.ContainsKey(this.leftTime))
            {
                this.onTriggerEventDict[this.leftTime]?.Invoke();
            }
        }


        public void ClearTriggerEvent()
        {
            this.onTriggerEventDict.Clear();
        }


        public CountDownKit SetCompletedEvent(Action onCompleted)
        {
            this.onCompletedEvent = onCompleted;
            return this;
        }


        private void OnCompleted()
        {
            this.onCompletedEvent?.Invoke();
        }


        private void UpdateText()
        {
            if (this.textGComponent != null)
            {
                this.textGComponent.text = CommonHelper.TimeFormat(leftTime, countDownType, "");
            }

            if (this.textComponent != null)
            {
                this.textComponent.text = CommonHelper.TimeFormat(leftTime, countDownType, "");
            }
        }


        private void UpdateBar()
        {
            if (this.barGComponent != null)
            {
                // The max is set only while it is still 0, so a bar that already has a max keeps
                // it.
                if (this.barGComponent.max == 0)
                {
                    this.barGComponent.max = this.countDownTime;
                }

                // Animates toward leftTime over one second instead of jumping to it.
                this.barGComponent.TweenValue(this.leftTime, 1f);
            }
        }

        public int GetLeftTime()
        {
            return this.leftTime;
        }

        public CountDownKit SetServerTimeDependence(bool _isDependenceServerTime)
        {
            this.isDependenceServerTime = _isDependenceServerTime;
            return this;
        }
    }
}

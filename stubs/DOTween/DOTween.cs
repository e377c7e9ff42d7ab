// Stand-in for DOTween's DG.Tweening.DOTween: set-up (Init, capacity, default ease) and the
// generic DOTween.To tweens over a getter and a setter, for the value types the game tweens, and
// killing the tweens of an id.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour
    {
        Default,
        Verbose
    }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public class DOTween : IDOTweenInit
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static float defaultEasePeriod;

        private static bool _initialized;

        private DOTween()
        {
        }

        public static LogBehaviour logBehaviour { get; set; } = LogBehaviour.Default;

        // Returns null when DOTween is already initialized.
        public static IDOTweenInit Init()
        {
            if (_initialized)
            {
                return null;
            }
            _initialized = true;
            TweenManager.EnsureComponent();
            return new DOTween();
        }

        public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            SetTweensCapacity(tweenersCapacity, sequencesCapacity);
            return this;
        }

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            TweenManager.Capacity = tweenersCapacity + sequencesCapacity;
        }

        // Kills every active tween whose id or target is targetOrId; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Kill(targetOrId, complete);
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return To(getter, setter, endValue, duration,
                (a, b, t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t));
        }

        // The start value is read when the tween starts running, as DOTween does.
        internal static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp)
        {
            _initialized = true;
            T startValue = default;
            return TweenManager.Add(new Tweener(duration,
                () => startValue = getter(),
                t => setter(lerp(startValue, endValue, t))));
        }
    }
}

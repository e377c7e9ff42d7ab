// Stand-in for FairyGUI's tween library (GTween, GTweener, TweenValue, EaseType): values that move
// from a start to an end over a duration in the engine's frames (unscaled time, as FairyGUI
// tweens ignore the engine's time scale), optionally applied to a GObject property.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public enum EaseType
    {
        Linear,
        SineIn,
        QuadOut
    }

    /// <summary>
    /// Only x, y and d here; FairyGUI's TweenValue also has z and w and vector and color views of
    /// them.
    /// </summary>
    public class TweenValue
    {
        public float x;
        public float y;
        public double d;
    }

    public static class GTween
    {
        private static readonly List<GTweener> _active = new List<GTweener>();

        public static GTweener To(float startValue, float endValue, float duration)
        {
            var t = new GTweener(duration);
            t.startValue.x = startValue;
            t.endValue.x = endValue;
            return Start(t);
        }

        public static GTweener To(Vector2 startValue, Vector2 endValue, float duration)
        {
            var t = new GTweener(duration);
            t.startValue.x = startValue.x;
            t.startValue.y = startValue.y;
            t.endValue.x = endValue.x;
            t.endValue.y = endValue.y;
            return Start(t);
        }

        public static GTweener ToDouble(double startValue, double endValue, float duration)
        {
            var t = new GTweener(duration);
            t.startValue.d = startValue;
            t.endValue.d = endValue;
            return Start(t);
        }

        public static void Kill(object target)
        {
            Kill(target, TweenPropType.None);
        }

        internal static GTweener GetTween(object target, TweenPropType propType)
        {
            foreach (var t in _active)
            {
                if (!t.killed && t.target == target && (propType == TweenPropType.None || t.propType == propType))
                {
                    return t;
                }
            }
            return null;
        }

        internal static void Kill(object target, TweenPropType propType)
        {
            foreach (var t in _active.ToArray())
            {
                if (t.target == target && (propType == TweenPropType.None || t.propType == propType))
                {
                    t.Kill();
                }
            }
        }

        private static GTweener Start(GTweener tweener)
        {
            tweener.value.x = tweener.startValue.x;
            tweener.value.y = tweener.startValue.y;
            tweener.value.d = tweener.startValue.d;
            _active.Add(tweener);
            FairyGUIEngine.EnsureRunning();
            return tweener;
        }

        internal static void Update(float deltaTime)
        {
            foreach (var t in _active.ToArray())
            {
                if (!t.killed)
                {
                    t.Update(deltaTime);
                }
            }
            _active.RemoveAll(t => t.killed);
        }
    }

    public class GTweener
    {
        internal readonly TweenValue startValue = new TweenValue();
        internal readonly TweenValue endValue = new TweenValue();
        private readonly TweenValue _value = new TweenValue();
        private readonly float _duration;
        private float _delay;
        private EaseType _easeType = EaseType.QuadOut;
        private bool _ended;
        private float _elapsedTime;
        private GTweenCallback _onComplete;

        internal GTweener(float duration)
        {
            _duration = duration < 0 ? 0 : duration;
        }

        internal bool killed { get; private set; }

        public object target { get; private set; }

        internal TweenPropType propType { get; private set; }

        public TweenValue value
        {
            get { return _value; }
        }

        public GTweener SetDelay(float value)
        {
            _delay = value;
            return this;
        }

        public GTweener SetEase(EaseType value)
        {
            _easeType = value;
            return this;
        }

        // A GObject target gets the tweened value in the property at every update, and its
        // disposal kills the tween.
        public GTweener SetTarget(object value, TweenPropType propType)
        {
            target = value;
            this.propType = propType;
            return this;
        }

        public GTweener OnComplete(GTweenCallback callback)
        {
            _onComplete = callback;
            return this;
        }

        // Stops the tween where it is, without its completion.
        internal void Kill()
        {
            // FairyGUI's GTweener.Kill takes a complete flag that can jump to the end value and
            // run the completion; this one never does either.
            killed = true;
        }

        internal void Update(float dt)
        {
            var gTarget = target as GObject;
            if (gTarget != null && gTarget.isDisposed)
            {
                killed = true;
                return;
            }
            _elapsedTime += dt;
            if (_elapsedTime < _delay)
            {
                return;
            }
            float tt = _elapsedTime - _delay;
            if (tt >= _duration)
            {
                _ended = true;
                tt = _duration;
            }
            Apply(_duration <= 0 ? 1 : tt / _duration);
            if (_ended)
            {
                killed = true;
                if (_onComplete != null)
                {
                    _onComplete();
                }
            }
        }

        private void Apply(float ratio)
        {
            float eased;
            switch (_easeType)
            {
                case EaseType.SineIn:
                    eased = 1 - (float)Math.Cos(ratio * Math.PI / 2);
                    break;
                case EaseType.QuadOut:
                    eased = -ratio * (ratio - 2);
                    break;
                default:
                    eased = ratio;
                    break;
            }
            _value.x = startValue.x + (endValue.x - startValue.x) * eased;
            _value.y = startValue.y + (endValue.y - startValue.y) * eased;
            _value.d = startValue.d + (endValue.d - startValue.d) * eased;
            var gTarget = target as GObject;
            if (gTarget != null && propType != TweenPropType.None)
            {
                gTarget.SetTweenProperty(propType, _value);
            }
        }
    }
}

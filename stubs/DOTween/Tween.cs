// Stand-in for DOTween's DG.Tweening.Tween, Tweener and the callback delegates: a small working
// replacement. A tween runs for its duration on the engine's frames (see TweenManager), eases
// its position, repeats for its loops and then completes and is killed.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public abstract class Tween
    {
        // Time is kept with a small tolerance so that frame steps adding up to the duration
        // (e.g. 60 steps of 1/60 s for one second) end the loop on that frame.
        private const float TimeTolerance = 0.00001f;

        public TweenCallback onComplete;

        internal float duration;
        internal int loops = 1;
        internal Ease easeType;
        internal float easeOvershootOrAmplitude;
        internal bool isIndependentUpdate;
        internal bool isPlaying = true;
        internal TweenCallback onStepComplete;
        // The engine object a shortcut tween changes; once it is destroyed the tween is killed
        // without completing, as DOTween's safe mode does.
        internal UnityEngine.Object target;
        // The id that SetId gives, for DOTween.Kill.
        internal object id;

        private bool _started;
        private float _elapsed;
        private int _completedLoops;

        internal Tween()
        {
            active = true;
            easeType = DOTween.defaultEaseType;
            easeOvershootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude;
        }

        public bool active { get; private set; }

        // Reads the start values the first time the tween runs.
        internal virtual void Startup()
        {
        }

        // Applies the eased position (0 at the start of a loop, 1 at its end).
        internal virtual void ApplyPosition(float easedPosition)
        {
        }

        internal void Update(float deltaTime)
        {
            if (!active || !isPlaying)
            {
                return;
            }
            if ((object)target != null && target == null)
            {
                Kill();
                return;
            }
            if (!_started)
            {
                _started = true;
                Startup();
            }

            _elapsed += deltaTime;
            while (_elapsed >= duration - TimeTolerance)
            {
                _elapsed = Math.Max(0f, _elapsed - duration);
                _completedLoops++;
                ApplyPosition(EaseCurve.Evaluate(easeType, 1f, easeOvershootOrAmplitude));
                Invoke(onStepComplete);
                if (!active)
                {
                    return;
                }
                if (loops >= 0 && _completedLoops >= loops)
                {
                    Invoke(onComplete);
                    Kill();
                    return;
                }
                if (!isPlaying || duration <= 0f)
                {
                    // A zero-length loop repeats once a frame; a paused tween waits.
                    _elapsed = 0f;
                    return;
                }
            }
            ApplyPosition(EaseCurve.Evaluate(easeType, _elapsed / duration, easeOvershootOrAmplitude));
        }

        // Jumps to the end of the last loop and completes; infinite loops cannot complete.
        internal void Complete()
        {
            if (!active || loops < 0)
            {
                return;
            }
            if (!_started)
            {
                _started = true;
                Startup();
            }
            ApplyPosition(EaseCurve.Evaluate(easeType, 1f, easeOvershootOrAmplitude));
            _completedLoops = loops;
            Invoke(onStepComplete);
            if (active)
            {
                Invoke(onComplete);
            }
        }

        internal void Kill()
        {
            active = false;
            isPlaying = false;
        }

        // As in DOTween's safe mode, an error inside a tween callback is logged and the tweens
        // run on.
        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e);
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Action _startup;
        private readonly Action<float> _apply;

        internal Tweener(float duration, Action startup, Action<float> apply)
        {
            this.duration = duration;
            _startup = startup;
            _apply = apply;
        }

        internal override void Startup()
        {
            _startup?.Invoke();
        }

        internal override void ApplyPosition(float easedPosition)
        {
            if (_apply == null)
            {
                return;
            }
            try
            {
                _apply(easedPosition);
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error while updating a tween was taken care of: " + e);
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

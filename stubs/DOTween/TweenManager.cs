// Stand-in for DOTween's tween engine: the list of running tweens and the hidden "[DOTween]"
// GameObject whose behaviour advances them once a frame, on scaled time or, for tweens set to
// update independently, on unscaled time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static readonly List<Tween> _updating = new List<Tween>();
        private static DOTweenComponent _component;

        internal static int Capacity
        {
            set
            {
                if (value > _tweens.Capacity)
                {
                    _tweens.Capacity = value;
                }
            }
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureComponent();
            _tweens.Add(tween);
            return tween;
        }

        internal static void EnsureComponent()
        {
            if (_component != null)
            {
                return;
            }
            var go = new GameObject("[DOTween]");
            go.hideFlags = HideFlags.HideAndDontSave;
            Object.DontDestroyOnLoad(go);
            _component = go.AddComponent<DOTweenComponent>();
        }

        internal static int Kill(object targetOrId, bool complete)
        {
            int killed = 0;
            foreach (var tween in _tweens.ToArray())
            {
                if (tween.active && targetOrId != null && (Equals(tween.id, targetOrId) || ReferenceEquals(tween.target, targetOrId)))
                {
                    tween.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        // Tweens made while the list is being updated start on the next frame.
        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            _updating.Clear();
            _updating.AddRange(_tweens);
            foreach (var tween in _updating)
            {
                tween.Update(tween.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            }
            _updating.Clear();
            _tweens.RemoveAll(t => !t.active);
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}

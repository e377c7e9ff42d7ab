// Stand-in for DOTween's shortcut tweens on engine objects (DG.Tweening.ShortcutExtensions and
// ShortcutExtensions43): Transform local move, scale and local rotation, SpriteRenderer colour.
// Each reads its start value when it starts and is killed if its target is destroyed.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Takes no snapping argument, unlike DOTween's DOLocalMove; DOLocalRotate below likewise
        /// takes no RotateMode and always turns each axis the shorter way.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return Add(target, duration,
                () => start = target.localPosition,
                t => target.localPosition = Lerp(start, endValue, t));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return Add(target, duration,
                () => start = target.localScale,
                t => target.localScale = Lerp(start, endValue, t));
        }

        // Turns each axis the shorter way round to the end angles.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            Vector3 end = endValue;
            return Add(target, duration,
                () =>
                {
                    start = target.localEulerAngles;
                    end = new Vector3(start.x + DeltaAngle(start.x, endValue.x),
                        start.y + DeltaAngle(start.y, endValue.y),
                        start.z + DeltaAngle(start.z, endValue.z));
                },
                t => target.localEulerAngles = Lerp(start, end, t));
        }

        internal static Tweener Add(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            var tween = new Tweener(duration, startup, apply);
            tween.target = target;
            return TweenManager.Add(tween);
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        private static float DeltaAngle(float from, float to)
        {
            float delta = (to - from) % 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }
    }

    public static class ShortcutExtensions43
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color start = default;
            return ShortcutExtensions.Add(target, duration,
                () => start = target.color,
                t => target.color = new Color(start.r + (endValue.r - start.r) * t,
                    start.g + (endValue.g - start.g) * t,
                    start.b + (endValue.b - start.b) * t,
                    start.a + (endValue.a - start.a) * t));
        }
    }
}

// Stand-in for DOTween's DG.Tweening.DOVirtual: delayed calls and virtual float tweens that only
// report their value.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        // The callback runs at the end of the delay, and again at the end of every further loop
        // when the call is set to loop. By default the delay runs on unscaled time.
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var tween = new Tweener(delay, null, null);
            tween.easeType = Ease.Linear;
            tween.isIndependentUpdate = ignoreTimeScale;
            tween.onStepComplete = callback;
            return TweenManager.Add(tween);
        }

        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return TweenManager.Add(new Tweener(duration, null,
                t => onVirtualUpdate?.Invoke(from + (to - from) * t)));
        }
    }
}

/*
 * Extension methods that forward FairyGUI fade and click setup to CommonHelper, plus SafeKill,
 * which kills a DOTween tween only when it is non-null and still active.
 */
using DG.Tweening;
using FairyGUI;
using GartaZa;

public static class CommonExpand
{
    public static GTweener FadeIn(this GObject obj, float duration = 0.3f, float delay = 0)
    {
        return CommonHelper.FadeIn(obj, duration, delay);
    }

    public static GTweener FadeOut(this GObject obj, float duration = 0.3f, float delay = 0)
    {
        return CommonHelper.FadeOut(obj, duration, delay);
    }

    /// <summary>
    /// The network check and the rapid-click check are passed straight through, and rapid-click
    /// checking is on by default.
    /// </summary>
    public static void SetClick(this GObject button, System.Action action, bool isNetworkCheck = false, bool isQuickClickCheck = true)
    {
        CommonHelper.InitGButton(button, action, isNetworkCheck, isQuickClickCheck);
    }

    public static void SafeKill(this Tween tween)
    {
        if (tween != null && tween.IsActive())
        {
            tween.Kill();
        }
    }
}

/*
 * Lazily loads a ScriptableObject asset holding an animation curve, then caches it in a static
 * field so later reads skip LoadAsset.
 */
using UnityEngine;

public sealed class AnimationCurveData : ScriptableObject
{
    private static AnimationCurveData instance;

    public static AnimationCurveData Instance
    {
        get
        {
            if (instance != null) return instance;
            instance = GartaZa.Singleton<GartaZa.LoadKit>.Instance.LoadAsset<AnimationCurveData>("Data.ScriptableObjectData", "AnimationCurveData", true);
            return instance;
        }
    }
    
    public AnimationCurve LuckySpinAniCurve;
        
}

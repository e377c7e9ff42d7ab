// Stand-in for Unity.VisualScripting.UnityObjectUtility: IsDestroyed tells a destroyed Unity object
// from a live one (a destroyed object still exists as a C# reference but equals null).
namespace Unity.VisualScripting
{
    public static class UnityObjectUtility
    {
        public static bool IsDestroyed(this UnityEngine.Object target)
        {
            return !ReferenceEquals(target, null) && target == null;
        }
    }
}

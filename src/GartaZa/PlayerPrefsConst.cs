/*
 * Holds preference key names and the local preferences cache path.
 */
namespace GartaZa
{
    //本地偏好键val值
    public class PlayerPrefsConst
    {
        public static string IsFaceBookLogin = "IsFaceBookLogin";
        public static string FacebookAvatarUrl = "FacebookAvatarUrl";
        /// <summary>
        /// Built once, on first use of the class, from Unity's persistentDataPath plus a file path
        /// under Cache.
        /// </summary>
        public static string CachePath = UnityEngine.Application.persistentDataPath + "/Cache/CacheLocalPreferences.super";
    }
}

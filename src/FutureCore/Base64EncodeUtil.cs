using System;
using System.Text;

namespace FutureCore
{
    /// <summary>
    /// Base64 of the UTF-8 bytes of a text, and back.
    /// </summary>
    public static class Base64EncodeUtil
    {
        public static string Base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string Base64Decode(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}

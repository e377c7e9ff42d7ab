/*
 * Lenient string conversions: a null or unparsable string yields 0, because TryParse's failure
 * value is returned.
 */
using System;

namespace GartaZa
{
    public static class StringExtend
    {
        public static double ToDouble(this string str)
        {
            double.TryParse(str, out var result);
            return result;
        }

        public static float ToFloat(this string str)
        {
            float.TryParse(str, out var result);
            return result;
        }
        
        /// <summary>
        /// As an extension method it can be called on a null string, and then returns true.
        /// </summary>
        public static bool IsNullOrWhiteSpace(this String str)
        {
            return String.IsNullOrWhiteSpace(str);
        }
    }
}

/*
 * Picks one array element at random, weighted through RandomHelper.RandomByWeight; a null or empty
 * array, or a non-positive total weight, returns fallback.
 */
using System;
using PrivoVel.Common.Helper;
using PrivoVel.Common.Interface;

namespace PrivoVel.Common.Extensions
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// 数组随机取一个（依权重）
        /// </summary>
        public static T Random<T>(this T[] items, T fallback = null) where T : class, IWeighted
        {
            if (items == null || items.Length == 0)
                return fallback;

            return RandomHelper.RandomByWeight(items, fallback);
        }
    }
}

/*
 * Picks one element of any sequence at random, by weight. A sequence that is not already an IList
 * is copied once into a List, so RandomHelper can sum it and then walk it. A null or empty
 * sequence returns fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrivoVel.Common.Helper;
using PrivoVel.Common.Interface;

namespace PrivoVel.Common.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// 集合随机取一个（依权重）
        /// </summary>
        public static T Random<T>(this IEnumerable<T> items, T fallback = null) where T : class, IWeighted
        {
            if (items == null) return fallback;

            // 会有多次枚举的性能问题
            var list = items as IList<T> ?? items.ToList();

            if (list.Count == 0)
                return fallback;

            return RandomHelper.RandomByWeight(list, fallback);
        }
    }
}

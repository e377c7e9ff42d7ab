/*
 * Shares one System.Random for weighted picks. RandomByWeight draws pick in [0, total) and returns
 * the first item whose running weight sum exceeds it; with weights 1 and 3, a pick of 2 returns
 * the second item.
 */
using System.Collections.Generic;
using System.Linq;
using PrivoVel.Common.Interface;

namespace PrivoVel.Common.Helper
{
    public static class RandomHelper
    {
        private static readonly System.Random _random = new();
        
        ///<summary>依权重随机选取一个元素</summary>
        public static T RandomByWeight<T>(IList<T> items, T fallback) where T : class, IWeighted
        {
            int total = items.Sum(item => item.Weight);
            if (total <= 0) return fallback;

            int pick = _random.Next(0, total);
            int accumulated = 0;
            foreach (var item in items)
            {
                accumulated += item.Weight;
                if (pick < accumulated)
                    return item;
            }

            return items.Last(); // 正常情况下不会走到这里
        }
    }
}

/*
 * Pooled request object holding parallel lists of item ids and amounts, a spend-or-check flag and
 * a completion callback. Get takes an instance from one shared static pool, and AddConsume appends
 * an id and its amount together, so index i in both lists is one entry. Release resets every field
 * to its default before handing the instance back to the pool.
 */
using System;
using System.Collections.Generic;

namespace GartaZa
{
    public class ConsumeVal
    {
        private static ObjectPool<ConsumeVal> _pool = new ObjectPool<ConsumeVal>();

        public List<int> ItemId = new List<int>();
        public List<decimal> ItemVal = new List<decimal>();

        public bool isConsume = true;
        public Action<bool> onfinish;

        public static ConsumeVal Get()
        {
            return _pool.Get();
        }

        public static ConsumeVal Get(int id, decimal sum)
        {
            return Get(id, sum, null);
        }

        public static ConsumeVal Get(int id, decimal sum, Action<bool> finish = null)
        {
            ConsumeVal consumeVal = _pool.Get();
            consumeVal.AddConsume(id, sum);
            consumeVal.onfinish = finish;

            return consumeVal;
        }

        public void Release()
        {
            ItemId.Clear();
            ItemVal.Clear();
            isConsume = true;
            onfinish = null;
            _pool.Release(this);
        }

        public void AddConsume(int id, decimal sum)
        {
            ItemId.Add(id);
            ItemVal.Add(sum);
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 主线程消息分发器基类
    /// Dispatch may be called from any thread: the message is queued and handed to the listeners
    /// in the next Update, on the main thread, in the order it was queued. Listeners are added and
    /// removed on the main thread.
    /// </summary>
    public class BaseMainThreadDispatcher<TSelf, TKey, TValue> : SingletonUnity<TSelf>
        where TSelf : BaseMainThreadDispatcher<TSelf, TKey, TValue>
    {
        private readonly Dictionary<TKey, List<Action<TValue>>> listeners = new Dictionary<TKey, List<Action<TValue>>>();

        private readonly Queue<KeyValuePair<TKey, TValue>> pending = new Queue<KeyValuePair<TKey, TValue>>();

        private readonly object pendingLock = new object();

        public void AddListener(TKey key, Action<TValue> callback)
        {
            List<Action<TValue>> list;
            if (!listeners.TryGetValue(key, out list))
            {
                list = new List<Action<TValue>>();
                listeners.Add(key, list);
            }

            if (!list.Contains(callback))
            {
                list.Add(callback);
            }
        }

        public void RemoveListener(TKey key, Action<TValue> callback)
        {
            List<Action<TValue>> list;
            if (listeners.TryGetValue(key, out list))
            {
                list.Remove(callback);
            }
        }

        public void Dispatch(TKey key, TValue value = default(TValue))
        {
            lock (pendingLock)
            {
                pending.Enqueue(new KeyValuePair<TKey, TValue>(key, value));
            }
        }

        private void Update()
        {
            while (true)
            {
                KeyValuePair<TKey, TValue> message;
                lock (pendingLock)
                {
                    if (pending.Count == 0)
                    {
                        return;
                    }

                    message = pending.Dequeue();
                }

                List<Action<TValue>> list;
                if (!listeners.TryGetValue(message.Key, out list))
                {
                    continue;
                }

                foreach (Action<TValue> callback in list.ToArray())
                {
                    if (!list.Contains(callback))
                    {
                        continue;
                    }

                    try
                    {
                        callback(message.Value);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 消息分发器基类
    /// Listeners are kept per key in the order they were added. A dispatch calls the listeners
    /// that were registered when it started; one removed during the dispatch is not called
    /// afterwards, and one added during it is first called by the next dispatch. A listener that
    /// throws is logged and the others still run.
    /// </summary>
    public class BaseDispatcher<TSelf, TKey, TValue> : Singleton<TSelf> where TSelf : BaseDispatcher<TSelf, TKey, TValue>, new()
    {
        private sealed class Listener
        {
            public Action<TValue> action;
            public bool isOnce;
            public bool isRemoved;
        }

        private readonly Dictionary<TKey, List<Listener>> listeners = new Dictionary<TKey, List<Listener>>();

        /// <summary>
        /// The same callback is kept once per key; adding it again does nothing.
        /// </summary>
        public void AddListener(TKey key, Action<TValue> callback)
        {
            Add(key, callback, false);
        }

        /// <summary>
        /// The callback runs on the next dispatch of the key only, then is removed.
        /// </summary>
        public void AddOnceListener(TKey key, Action<TValue> callback)
        {
            Add(key, callback, true);
        }

        public void RemoveListener(TKey key, Action<TValue> callback)
        {
            if (key == null || callback == null)
            {
                return;
            }

            List<Listener> list;
            if (!listeners.TryGetValue(key, out list))
            {
                return;
            }

            int index = IndexOf(list, callback);
            if (index < 0)
            {
                return;
            }

            list[index].isRemoved = true;
            list.RemoveAt(index);
            if (list.Count == 0)
            {
                listeners.Remove(key);
            }
        }

        public void Dispatch(TKey key, TValue value = default(TValue))
        {
            if (key == null)
            {
                return;
            }

            List<Listener> list;
            if (!listeners.TryGetValue(key, out list) || list.Count == 0)
            {
                return;
            }

            Listener[] snapshot = list.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                Listener listener = snapshot[i];
                if (listener.isRemoved)
                {
                    continue;
                }

                if (listener.isOnce)
                {
                    RemoveListener(key, listener.action);
                }

                try
                {
                    listener.action(value);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private void Add(TKey key, Action<TValue> callback, bool isOnce)
        {
            if (key == null || callback == null)
            {
                return;
            }

            List<Listener> list;
            if (!listeners.TryGetValue(key, out list))
            {
                list = new List<Listener>();
                listeners.Add(key, list);
            }

            if (IndexOf(list, callback) >= 0)
            {
                return;
            }

            list.Add(new Listener { action = callback, isOnce = isOnce });
        }

        private static int IndexOf(List<Listener> list, Action<TValue> callback)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].action == callback)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}

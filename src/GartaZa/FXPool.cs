using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GartaZa
{
    /// <summary>
    /// 特效对象池, keyed by TKey. NewObjFunc makes an object when the key's pool is empty,
    /// GetObjFunc runs on every object handed out and RecObjFunc on every object taken back.
    /// Objects taken back are moved under the pool's root.
    /// </summary>
    public class FXPool<TKey>
    {
        public Func<TKey, Object> NewObjFunc;

        public Action<TKey, Object> GetObjFunc;

        public Action<TKey, Object> RecObjFunc;

        private readonly Transform root;

        private readonly Dictionary<TKey, Stack<Object>> pools = new Dictionary<TKey, Stack<Object>>();

        public FXPool(Transform root)
        {
            this.root = root;
        }

        public T GetObject<T>(TKey key) where T : Object
        {
            Object obj = null;
            Stack<Object> pool;
            if (pools.TryGetValue(key, out pool))
            {
                // Unity's == treats a destroyed object as null, so pooled objects destroyed
                // elsewhere are popped and dropped until a live one turns up.
                while (pool.Count > 0 && obj == null)
                {
                    obj = pool.Pop();
                }
            }

            // With no live pooled object and no NewObjFunc, or a NewObjFunc that gives null, the
            // caller gets null.
            if (obj == null && NewObjFunc != null)
            {
                obj = NewObjFunc(key);
            }

            if (obj == null)
            {
                return null;
            }

            GetObjFunc?.Invoke(key, obj);
            // An object that is not a T comes back as null, after GetObjFunc has already run on
            // it.
            return obj as T;
        }

        public void RecObject<T>(TKey key, T obj) where T : Object
        {
            if (obj == null)
            {
                return;
            }

            RecObjFunc?.Invoke(key, obj);
            Transform transform = GetTransform(obj);
            if (transform != null && root != null)
            {
                // worldPositionStays false keeps local position, rotation and scale rather than
                // world ones.
                transform.SetParent(root, false);
            }

            Stack<Object> pool;
            if (!pools.TryGetValue(key, out pool))
            {
                pool = new Stack<Object>();
                pools.Add(key, pool);
            }

            // Returning an object twice must not push it twice, or two callers would get it.
            if (!pool.Contains(obj))
            {
                pool.Push(obj);
            }
        }

        /// <summary>
        /// Destroys every pooled object and empties the pool.
        /// </summary>
        public void Dispose()
        {
            foreach (Stack<Object> pool in pools.Values)
            {
                // Only objects sitting in the pool are destroyed; ones handed out stay alive.
                foreach (Object obj in pool)
                {
                    if (obj == null)
                    {
                        continue;
                    }

                    Transform transform = GetTransform(obj);
                    Object.Destroy(transform != null ? transform.gameObject : obj);
                }
            }

            pools.Clear();
        }

        private static Transform GetTransform(Object obj)
        {
            Component component = obj as Component;
            if (component != null)
            {
                return component.transform;
            }

            GameObject go = obj as GameObject;
            return go != null ? go.transform : null;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace GartaZa
{
    /// <summary>
    /// 简单对象池
    /// Get hands out a pooled object (or a new one) after actionOnGet; Release runs
    /// actionOnRelease and keeps the object for the next Get. Releasing an object that is already
    /// in the pool is an error and is ignored.
    /// </summary>
    public class ObjectPool<T> where T : new()
    {
        private readonly Stack<T> m_Stack = new Stack<T>();

        private readonly UnityAction<T> m_ActionOnGet;

        private readonly UnityAction<T> m_ActionOnRelease;

        public int countAll { get; private set; }

        public int countActive
        {
            get { return countAll - countInactive; }
        }

        public int countInactive
        {
            get { return m_Stack.Count; }
        }

        public ObjectPool(UnityAction<T> actionOnGet = null, UnityAction<T> actionOnRelease = null)
        {
            m_ActionOnGet = actionOnGet;
            m_ActionOnRelease = actionOnRelease;
        }

        public T Get()
        {
            T element;
            if (m_Stack.Count == 0)
            {
                element = new T();
                countAll++;
            }
            else
            {
                element = m_Stack.Pop();
            }

            m_ActionOnGet?.Invoke(element);
            return element;
        }

        public void Release(T element)
        {
            if (m_Stack.Count > 0 && m_Stack.Contains(element))
            {
                Debug.LogError("ObjectPool: the object was already released to the pool.");
                return;
            }

            m_ActionOnRelease?.Invoke(element);
            m_Stack.Push(element);
        }
    }
}

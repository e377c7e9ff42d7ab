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

        public ObjectPool(UnityAction<T> actionOnGet = null, UnityAction<T> actionOnRelease = null)
        {
            m_ActionOnGet = actionOnGet;
            m_ActionOnRelease = actionOnRelease;
        }

        public T Get()
        {
            T element = m_Stack.Count == 0 ? new T() : m_Stack.Pop();
            m_ActionOnGet?.Invoke(element);
            return element;
        }

        public void Release(T element)
        {
            if (m_Stack.Contains(element))
            {
                Debug.LogError("ObjectPool: the object was already released to the pool.");
                return;
            }

            m_ActionOnRelease?.Invoke(element);
            m_Stack.Push(element);
        }
    }
}

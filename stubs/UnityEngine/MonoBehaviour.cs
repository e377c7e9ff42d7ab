// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of game scripts. The host calls its
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplication*) and
// steps its coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<EngineHost.PendingInvoke> m_Invokes = new List<EngineHost.PendingInvoke>();
        internal bool m_Awoken;
        internal bool m_EnabledState;
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new System.NullReferenceException("routine is null");
            }
            if (m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineHost.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var c in m_Coroutines.ToArray())
            {
                c.Stop();
            }
        }

        // Calls the named method of this behaviour after time seconds (scaled time).
        public void Invoke(string methodName, float time)
        {
            m_Invokes.Add(new EngineHost.PendingInvoke(methodName, Time.time + time));
            EngineHost.TrackInvokes(this);
        }
    }
}

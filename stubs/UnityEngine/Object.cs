// Stand-in for Unity's UnityEngine.Object: the base of every engine object. A destroyed object
// compares equal to null and converts to false, as in Unity.
using System;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        HideInHierarchy = 1,
        HideAndDontSave = 61
    }

    public class Object
    {
        private static int s_NextInstanceId = 1;

        private int m_InstanceId;
        private string m_Name = string.Empty;
        internal bool m_Destroyed;
        internal bool m_DestroyScheduled;

        public Object()
        {
            m_InstanceId = s_NextInstanceId++;
        }

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value ?? string.Empty; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return m_Destroyed;
            }
            var o = other as Object;
            if ((object)o == null)
            {
                return false;
            }
            return this == o;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool IsAlive(Object o)
        {
            return (object)o != null && !o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null;
            bool yNull = (object)y == null;
            if (xNull && yNull)
            {
                return true;
            }
            if (yNull)
            {
                return !IsAlive(x);
            }
            if (xNull)
            {
                return !IsAlive(y);
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return IsAlive(exists);
        }

        // Destruction is carried out at the end of the current (or next) frame, as Unity does.
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj))
            {
                return;
            }
            EngineHost.ScheduleDestroy(obj, t);
        }

        // No other scene is ever loaded here, so no object is unloaded with a scene.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        private static Object FindObjectOfType(Type type)
        {
            foreach (var go in EngineHost.LiveGameObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in go.m_Components)
                {
                    if (IsAlive(c) && type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)CloneObject(original, parent, worldPositionStays);
        }

        private static Object CloneObject(Object original, Transform parent, bool worldPositionStays)
        {
            if (!IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go)
            {
                return GameObject.CloneHierarchy(go, parent, worldPositionStays);
            }
            if (original is Component comp)
            {
                GameObject copy = GameObject.CloneHierarchy(comp.gameObject, parent, worldPositionStays);
                int index = comp.gameObject.m_Components.IndexOf(comp);
                return copy.m_Components[index];
            }
            // Other objects get a shallow copy here, so reference fields such as arrays and lists
            // stay shared with the original, whereas Unity copies serialized fields.
            var clone = (Object)original.MemberwiseCloneWithNewId();
            clone.name = original.name + "(Clone)";
            return clone;
        }

        internal Object MemberwiseCloneWithNewId()
        {
            var clone = (Object)MemberwiseClone();
            clone.m_InstanceId = s_NextInstanceId++;
            clone.m_Destroyed = false;
            clone.m_DestroyScheduled = false;
            return clone;
        }

        // Called by the host when the object is really destroyed.
        internal virtual void OnDestroyedByEngine()
        {
        }
    }
}

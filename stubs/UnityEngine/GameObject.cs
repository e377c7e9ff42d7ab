// Stand-in for Unity's UnityEngine.GameObject: a named node of the scene with a Transform and
// components; SetActive, Find, AddComponent/GetComponent and the component lookups the game uses.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // A prefab loaded from Resources: kept inactive, its clones start active.
        internal bool m_IsAsset;
        private readonly Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineHost.RegisterGameObject(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any value is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf)
                {
                    return false;
                }
                Transform p = m_Transform.m_Parent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            EngineHost.RefreshActivation(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type componentType)
        {
            if (m_Destroyed)
            {
                throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            }
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            component.name = name;
            m_Components.Add(component);
            EngineHost.OnComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        private Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            Component own = GetComponent(type);
            if ((object)own != null)
            {
                return own;
            }
            foreach (var child in m_Transform.m_Children)
            {
                Component found = child.gameObject.GetComponentInChildren(type);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var result = new List<T>();
            CollectInChildren(result);
            return result.ToArray();
        }

        private void CollectInChildren<T>(List<T> result)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (var c in m_Components)
            {
                if (!c.m_Destroyed && c is T t)
                {
                    result.Add(t);
                }
            }
            foreach (var child in m_Transform.m_Children)
            {
                child.gameObject.CollectInChildren(result);
            }
        }

        // Finds an active object by name, or by a path such as "Root/Child" (a leading '/' means a root).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.IndexOf('/') >= 0)
            {
                bool rootOnly = name.StartsWith("/");
                string[] parts = name.Trim('/').Split('/');
                foreach (var go in EngineHost.LiveGameObjects())
                {
                    if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
                    {
                        continue;
                    }
                    Transform t = go.m_Transform;
                    bool match = true;
                    for (int i = parts.Length - 2; i >= 0; i--)
                    {
                        t = t.m_Parent;
                        if ((object)t == null || t.name != parts[i])
                        {
                            match = false;
                            break;
                        }
                    }
                    if (match && (!rootOnly || (object)t.m_Parent == null))
                    {
                        return go;
                    }
                }
                return null;
            }
            foreach (var go in EngineHost.LiveGameObjects())
            {
                if (go.activeInHierarchy && go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        // Instantiate: copies the hierarchy with its components (fields copied shallowly, references
        // to objects inside the copied hierarchy pointed at their copies), then wakes the copy.
        internal static GameObject CloneHierarchy(GameObject original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            foreach (var pair in map)
            {
                if (pair.Value is Component c && !(c is Transform))
                {
                    RemapFields(c, map);
                }
            }
            copy.name = original.name + "(Clone)";
            if ((object)parent == null)
            {
                copy.m_Transform.position = original.m_Transform.position;
            }
            else
            {
                copy.m_Transform.SetParent(parent, worldPositionStays);
            }
            EngineHost.RefreshActivation(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.m_ActiveSelf = original.m_ActiveSelf || original.m_IsAsset;
            copy.layer = original.layer;
            copy.hideFlags = original.hideFlags;
            map[original] = copy;
            map[original.m_Transform] = copy.m_Transform;
            copy.m_Transform.CopyLocalFrom(original.m_Transform);
            foreach (var c in original.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = copy;
                nc.name = copy.name;
                CopyFields(c, nc);
                if (c is Behaviour b)
                {
                    ((Behaviour)nc).m_Enabled = b.m_Enabled;
                }
                copy.m_Components.Add(nc);
                map[c] = nc;
                EngineHost.RegisterBehaviour(nc);
            }
            foreach (var child in original.m_Transform.m_Children.ToArray())
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> OwnFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        /// <summary>
        /// Copies every own field shallowly, private unserialized ones too; Unity's Instantiate
        /// copies only serialized fields and deep-copies lists and serializable classes, so clones
        /// here share those objects.
        /// </summary>
        private static void CopyFields(Component from, Component to)
        {
            foreach (var f in OwnFields(from.GetType()))
            {
                if (!f.IsInitOnly)
                {
                    f.SetValue(to, f.GetValue(from));
                }
            }
        }

        private static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in OwnFields(c.GetType()))
            {
                if (f.IsInitOnly || !typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                var value = f.GetValue(c) as Object;
                if ((object)value != null && map.TryGetValue(value, out var mapped))
                {
                    f.SetValue(c, mapped);
                }
            }
        }

        internal override void OnDestroyedByEngine()
        {
            EngineHost.UnregisterGameObject(this);
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}

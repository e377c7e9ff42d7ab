/*
 * Gives each MonoBehaviour subclass T a single shared component that is reached through Instance.
 * The getter first reuses the cached reference, then searches loaded objects with
 * FindObjectOfType, and otherwise creates a GameObject named after T under a "Singletons" object
 * that persists across scene loads. Awake stores the first instance to wake and destroys the
 * GameObject of any later duplicate. OnDestroy clears the cache, so the next Instance call
 * searches or creates again. Subclasses that override Awake or OnDestroy must call the base method
 * to keep this registration.
 */
using UnityEngine;

namespace PrivoVel.Common.Base
{
    public class SingletonMonoBehaviour<T> : MonoBehaviour
        where T : MonoBehaviour
    {
        private static T _instance;

        protected static bool IsInitComplete;

        private static GameObject _singletonParent;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();

                    if (_instance == null)
                    {
                        if (_singletonParent == null)
                        {
                            _singletonParent = GameObject.Find("Singletons") ??
                                               new GameObject("Singletons");

                            DontDestroyOnLoad(_singletonParent);
                        }

                        GameObject singleton = new GameObject(typeof(T).Name);

                        singleton.transform.SetParent(_singletonParent.transform);

                        // AddComponent runs Awake at once on this active object, so Awake has
                        // already stored the component before this assignment.
                        _instance = singleton.AddComponent<T>();
                    }
                }

                return _instance;
            }
        }

        protected virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = this as T;
            }
            else
            {
                if (_instance != this)
                {
                    Common.Helper.Log.Common.Warning(
                        string.Format("An instance of {0} already exists! Destroying this instance.",
                                      typeof(T)),
                        true);

                    Destroy(gameObject);
                }
            }
        }

        protected virtual void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = default;
            }
        }
    }
}

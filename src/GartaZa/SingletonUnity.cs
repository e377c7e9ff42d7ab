using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// MonoBehaviour单例基类
    /// Instance returns the live component. When there is none, a GameObject named after the type
    /// is made (kept across scene loads) and the component is added to it. A component added by
    /// other code (AddComponent) becomes the instance in its Awake if none exists yet. Once the
    /// component is destroyed, the next Instance read makes a new one.
    /// </summary>
    public class SingletonUnity<T> : MonoBehaviour where T : SingletonUnity<T>
    {
        private static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    T component = go.AddComponent<T>();
                    if (mInstance == null)
                    {
                        mInstance = component;
                    }
                }

                return mInstance;
            }
        }

        protected virtual void Awake()
        {
            if (mInstance == null)
            {
                mInstance = (T)this;
            }
        }

        protected virtual void OnDestroy()
        {
            if (ReferenceEquals(mInstance, this))
            {
                mInstance = null;
            }
        }
    }
}

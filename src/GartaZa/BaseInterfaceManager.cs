/*
 * Gives each subclass a single, lazily created instance plus lifecycle flags. Init sets IsInit,
 * StartUp sets IsStartUp, DisposeBefore clears both and sets IsDispose, and Dispose clears the
 * cached instance. After Dispose, the next read of Instance builds and sets up a fresh object.
 */
namespace GartaZa
{
    public interface InterfaceManager
    {
        void Init();

        void StartUp();

        void DisposeBefore();

        void Dispose();
    }

    public abstract class BaseInterfaceManager<T> : System.IDisposable, InterfaceManager where T : BaseInterfaceManager<T>, new()
    {
        public bool IsInit { get; private set; }

        public bool IsStartUp { get; private set; }

        public bool IsDispose { get; private set; }

        private static T m_instance;

        public static T Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new T();
                    // New runs once for each newly built instance, right after its constructor, so
                    // subclasses can override it to reset state; the base version clears
                    // IsDispose.
                    m_instance.New();
                }

                return m_instance;
            }
        }

        protected virtual void New()
        {
            IsDispose = false;
        }

        public virtual void Init()
        {
            IsInit = true;
        }

        public virtual void StartUp()
        {
            IsStartUp = true;
        }

        public virtual void DisposeBefore()
        {
            IsDispose = true;
            IsInit = false;
            IsStartUp = false;
        }

        public virtual void Dispose()
        {
            m_instance = null;
        }
    }
}

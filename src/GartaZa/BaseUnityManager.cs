namespace GartaZa
{
    /// <summary>
    /// MonoBehaviour管理器基类
    /// The Unity-side twin of BaseInterfaceManager: a MonoBehaviour singleton that lives under
    /// AppObjConst.MonoManagerGo and follows the manager life cycle that ManagerOfManager drives
    /// (Init on every manager, then StartUp on every manager; DisposeBefore, then Dispose).
    /// </summary>
    public abstract class BaseUnityManager<T> : SingletonUnity<T>, InterfaceManager where T : BaseUnityManager<T>
    {
        public bool IsInit { get; private set; }

        public bool IsStartUp { get; private set; }

        public bool IsDispose { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            transform.SetParent(AppObjConst.MonoManagerGo.transform, false);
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
        }
    }
}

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
        protected override void Awake()
        {
            base.Awake();
            transform.SetParent(AppObjConst.MonoManagerGo.transform, false);
        }

        public virtual void Init()
        {
        }

        public virtual void StartUp()
        {
        }

        public virtual void DisposeBefore()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}

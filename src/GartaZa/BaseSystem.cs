namespace GartaZa
{
    /// <summary>
    /// 系统基类
    /// A system is made by the manager that owns it and initialises itself in its constructor
    /// (isAutoInit). Subclasses call base.Init and base.Dispose from their overrides.
    /// </summary>
    public abstract class BaseSystem
    {
        public bool IsInit { get; private set; }

        public virtual void Init()
        {
            IsInit = true;
        }

        public virtual void Dispose()
        {
            IsInit = false;
        }
    }
}

namespace GartaZa
{
    /// <summary>
    /// 系统基类
    /// A system is made by the manager that owns it and initialises itself in its constructor
    /// (isAutoInit). Subclasses call base.Init and base.Dispose from their overrides.
    /// </summary>
    public abstract class BaseSystem
    {
        public virtual void Init()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}

namespace GartaZa
{
    /// <summary>
    /// 应用基类
    /// App.InitApplication runs Init, then Enable.
    /// </summary>
    public abstract class SApplication
    {
        /// <summary>
        /// 注册并初始化所有Manager
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// 进入第一个场景
        /// </summary>
        public abstract void Enable();
    }
}

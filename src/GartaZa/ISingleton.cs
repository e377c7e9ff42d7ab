namespace GartaZa
{
    /// <summary>
    /// 单例接口
    /// </summary>
    public interface ISingleton
    {
        void OnSingletonInit();
    }
}

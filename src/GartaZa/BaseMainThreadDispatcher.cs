namespace GartaZa
{
    /// <summary>
    /// 主线程消息分发器基类: a MonoBehaviour singleton per dispatcher type (MainThreadDispatcher).
    /// Nothing listens on or dispatches through it, so it holds no listeners or queue.
    /// </summary>
    public class BaseMainThreadDispatcher<TSelf, TKey, TValue> : SingletonUnity<TSelf>
        where TSelf : BaseMainThreadDispatcher<TSelf, TKey, TValue>
    {
    }
}

namespace GartaZa
{
    /// <summary>
    /// 数据层基类
    /// ModuleManager runs Init when the model is registered (OnInit, then AddListener),
    /// GameStart when the game starts, and Dispose when the modules are torn down
    /// (RemoveListener, then OnDispose).
    /// </summary>
    public abstract class BaseModel
    {
        public bool IsInit { get; private set; }

        public void Init()
        {
            if (IsInit)
            {
                return;
            }

            IsInit = true;
            OnInit();
            AddListener();
        }

        public void GameStart()
        {
            OnGameStart();
        }

        public void Dispose()
        {
            if (!IsInit)
            {
                return;
            }

            IsInit = false;
            RemoveListener();
            OnDispose();
        }

        protected virtual void OnInit()
        {
        }

        protected virtual void OnGameStart()
        {
        }

        protected virtual void OnDispose()
        {
        }

        protected virtual void AddListener()
        {
        }

        protected virtual void RemoveListener()
        {
        }
    }
}

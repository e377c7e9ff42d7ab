namespace GartaZa
{
    /// <summary>
    /// 控制器基类
    /// ModuleManager runs Init when the ctrl is registered (OnInit, AddListener,
    /// AddServerListener), GameStart when the game starts, and Dispose when the modules are torn
    /// down (RemoveServerListener, RemoveListener, OnDispose).
    /// </summary>
    public abstract class BaseCtrl
    {
        protected UICtrlDispatcher uiCtrlDispatcher
        {
            get { return UICtrlDispatcher.Instance; }
        }

        protected ModuleManager moduleManager
        {
            get { return ModuleManager.Instance; }
        }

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
            AddServerListener();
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
            RemoveServerListener();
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

        protected virtual void AddServerListener()
        {
        }

        protected virtual void RemoveServerListener()
        {
        }
    }
}

using System;
using FairyGUI;

namespace GartaZa
{
    /// <summary>
    /// UI界面基类
    /// A window is made and opened by its UI ctrl (Open) and closed by it (Close); the window
    /// itself asks to be closed with CtrlCloseUI, which goes through the ctrl's close message.
    /// Open: SetUIInfo, OnInit, UIManager makes the component (baseUI, and uiMask if asked) on
    /// its layer, OnBind, AddListener, OnOpenBefore, the open animation, then OnOpen and
    /// OnDisplay. Close: OnHide, RemoveListener, OnClose, then UIManager plays the close
    /// animation and disposes the component. A window opens once; after Close it stays closed.
    /// </summary>
    public abstract class BaseUI
    {
        /// <summary>
        /// 界面名, the name IsExistUI looks for
        /// </summary>
        public string uiName;

        public UIInfo uiInfo;

        /// <summary>
        /// 界面的FairyGUI组件
        /// </summary>
        public GComponent baseUI;

        /// <summary>
        /// 界面的黑背景遮罩 (null when UIInfo.isNeedUIMask is false)
        /// </summary>
        public GGraph uiMask;

        public bool isClose { get; private set; }

        private readonly BaseUICtrl uiCtrl;

        protected BaseUI(BaseUICtrl ctrl)
        {
            uiCtrl = ctrl;
        }

        protected UICtrlDispatcher uiCtrlDispatcher
        {
            get { return UICtrlDispatcher.Instance; }
        }

        protected GameDispatcher gameDispatcher
        {
            get { return GameDispatcher.Instance; }
        }

        protected ModuleManager moduleManager
        {
            get { return ModuleManager.Instance; }
        }

        /// <summary>
        /// 界面消息: listens on the game dispatcher, and dispatches to the game dispatcher and to
        /// the UI ctrl dispatcher, so both game messages and window open/close messages reach
        /// their listeners (the two groups of ids do not overlap).
        /// </summary>
        protected UIMessageDispatcher Dispatcher
        {
            get { return UIMessageDispatcher.Instance; }
        }

        public void Open(object args = null)
        {
            if (isClose || baseUI != null)
            {
                return;
            }

            uiInfo = new UIInfo();
            SetUIInfo(uiInfo);
            OnInit();
            if (!UIManager.Instance.CreateUI(this))
            {
                isClose = true;
                return;
            }

            OnBind();
            AddListener();
            OnOpenBefore(args);
            if (isClose)
            {
                return;
            }

            UIManager.Instance.PlayOpenAnim(this, () =>
            {
                if (isClose)
                {
                    return;
                }

                OnOpen(args);
                if (!isClose)
                {
                    OnDisplay(args);
                }
            });
        }

        public void Close()
        {
            if (isClose)
            {
                return;
            }

            isClose = true;
            if (baseUI == null)
            {
                return;
            }

            try
            {
                OnHide();
                RemoveListener();
                OnClose();
            }
            finally
            {
                UIManager.Instance.CloseUI(this);
            }
        }

        /// <summary>
        /// 通过控制器关闭界面 (the ctrl's close message, or a direct close when it has none)
        /// </summary>
        public void CtrlCloseUI()
        {
            if (uiCtrl != null)
            {
                uiCtrl.DispatchCloseUI(uiName);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// 切换语言后调用
        /// </summary>
        public virtual void OnSwitchLanguage()
        {
        }

        /// <summary>
        /// 每帧调用 (only when UIInfo.isTickUpdate is set)
        /// </summary>
        public virtual void OnUpdate()
        {
        }

        protected abstract void SetUIInfo(UIInfo uiInfo);

        protected virtual void OnInit()
        {
        }

        protected virtual void OnBind()
        {
        }

        protected virtual void AddListener()
        {
        }

        protected virtual void RemoveListener()
        {
        }

        protected virtual void OnOpenBefore(object args)
        {
        }

        protected virtual void OnOpen(object args)
        {
        }

        protected virtual void OnDisplay(object args)
        {
        }

        protected virtual void OnHide()
        {
        }

        protected virtual void OnClose()
        {
        }

        /// <summary>
        /// See BaseUI.Dispatcher.
        /// </summary>
        protected sealed class UIMessageDispatcher
        {
            public static readonly UIMessageDispatcher Instance = new UIMessageDispatcher();

            public void AddListener(uint key, Action<object> callback)
            {
                GameDispatcher.Instance.AddListener(key, callback);
            }

            public void RemoveListener(uint key, Action<object> callback)
            {
                GameDispatcher.Instance.RemoveListener(key, callback);
            }

            public void Dispatch(uint key, object value = null)
            {
                GameDispatcher.Instance.Dispatch(key, value);
                UICtrlDispatcher.Instance.Dispatch(key, value);
            }
        }
    }
}

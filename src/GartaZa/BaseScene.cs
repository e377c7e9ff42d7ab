namespace GartaZa
{
    /// <summary>
    /// 场景基类
    /// SceneSwitchManager drives a switch: the scene left gets OnLeave, the scene entered gets
    /// OnEnter and then OnSwitchSceneComplete with the switch parameter.
    /// </summary>
    public abstract class BaseScene
    {
        /// <summary>
        /// 场景编号, the index SceneManager.SwitchScene takes
        /// </summary>
        public abstract int SceneIdx { get; }

        public void Enter()
        {
            OnEnter();
        }

        public void Leave()
        {
            OnLeave();
        }

        public void SwitchSceneComplete(object param = null)
        {
            OnSwitchSceneComplete(param);
        }

        protected virtual void OnEnter()
        {
        }

        protected virtual void OnLeave()
        {
        }

        protected virtual void OnSwitchSceneComplete(object param = null)
        {
        }

        public virtual void Dispose()
        {
        }
    }
}

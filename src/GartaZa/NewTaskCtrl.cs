/*
 * Publishes the controller through the static Instance property for the span of its lifetime.
 * OnInit stores it and OnDispose clears it, so Instance is null before init and after dispose.
 * Every listener hook is empty, so it reacts to no messages.
 */
using UnityEngine;

namespace GartaZa
{
    public class NewTaskCtrl : BaseCtrl
    {
        public static NewTaskCtrl Instance { get; private set; }

        #region 常规方法
        private NewTaskModel model;
        
        #endregion

        #region 生命周期
        protected override void OnInit()
        {
            Instance = this;
        }
        protected override void OnDispose()
        {
            Instance = null;
        }
        /// <summary>添加监听消息</summary>
        protected override void AddListener()
        {
        }
        /// <summary>删除监听消息</summary>
        protected override void RemoveListener()
        {
        }
        /// <summary>添加监听服务器消息</summary>
        protected override void AddServerListener()
        {
        }
        /// <summary>删除监听服务器消息</summary>
        protected override void RemoveServerListener()
        {
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;

namespace GartaZa
{
    /// <summary>
    /// 模块管理器
    /// Four tables filled by ModuleManagerRegister, each keyed by the registered name: models,
    /// UI types, ctrls and UI ctrls. A module is initialised when it is registered (or, if it was
    /// registered before this manager's Init, by Init), so models registered first are ready when
    /// the ctrls look them up. A second registration under a key already taken is ignored.
    /// GetModel of a name that was never registered returns null.
    /// </summary>
    public sealed class ModuleManager : BaseInterfaceManager<ModuleManager>
    {
        private readonly Dictionary<string, BaseModel> models = new Dictionary<string, BaseModel>();

        private readonly Dictionary<string, Type> uiTypes = new Dictionary<string, Type>();

        private readonly Dictionary<string, BaseCtrl> ctrls = new Dictionary<string, BaseCtrl>();

        private readonly Dictionary<string, BaseUICtrl> uiCtrls = new Dictionary<string, BaseUICtrl>();

        public override void Init()
        {
            base.Init();
            foreach (BaseModel model in new List<BaseModel>(models.Values))
            {
                model.Init();
            }

            foreach (BaseCtrl ctrl in new List<BaseCtrl>(ctrls.Values))
            {
                ctrl.Init();
            }

            foreach (BaseUICtrl uiCtrl in new List<BaseUICtrl>(uiCtrls.Values))
            {
                uiCtrl.Init();
            }
        }

        public void AddModel(string name, BaseModel model)
        {
            if (!CanAdd(models, name, model))
            {
                return;
            }

            models.Add(name, model);
            if (IsInit)
            {
                model.Init();
            }
        }

        public void AddUIType(string name, Type uiType)
        {
            if (!CanAdd(uiTypes, name, uiType))
            {
                return;
            }

            uiTypes.Add(name, uiType);
        }

        public void AddCtrl(string name, BaseCtrl ctrl)
        {
            if (!CanAdd(ctrls, name, ctrl))
            {
                return;
            }

            ctrls.Add(name, ctrl);
            if (IsInit)
            {
                ctrl.Init();
            }
        }

        public void AddUICtrl(string name, BaseUICtrl uiCtrl)
        {
            if (!CanAdd(uiCtrls, name, uiCtrl))
            {
                return;
            }

            uiCtrls.Add(name, uiCtrl);
            if (IsInit)
            {
                uiCtrl.Init();
            }
        }

        public BaseModel GetModel(string name)
        {
            BaseModel model;
            if (name == null || !models.TryGetValue(name, out model))
            {
                return null;
            }

            return model;
        }

        /// <summary>
        /// 所有模块游戏开始: models first, then ctrls, then UI ctrls, each in registration order.
        /// </summary>
        public void AllModuleGameStart()
        {
            foreach (BaseModel model in new List<BaseModel>(models.Values))
            {
                model.GameStart();
            }

            foreach (BaseCtrl ctrl in new List<BaseCtrl>(ctrls.Values))
            {
                ctrl.GameStart();
            }

            foreach (BaseUICtrl uiCtrl in new List<BaseUICtrl>(uiCtrls.Values))
            {
                uiCtrl.GameStart();
            }
        }

        /// <summary>
        /// UI ctrls are disposed first and models last, the reverse of the order they were set up.
        /// </summary>
        public override void DisposeBefore()
        {
            foreach (BaseUICtrl uiCtrl in uiCtrls.Values)
            {
                uiCtrl.Dispose();
            }

            foreach (BaseCtrl ctrl in ctrls.Values)
            {
                ctrl.Dispose();
            }

            foreach (BaseModel model in models.Values)
            {
                model.Dispose();
            }

            base.DisposeBefore();
        }

        public override void Dispose()
        {
            models.Clear();
            uiTypes.Clear();
            ctrls.Clear();
            uiCtrls.Clear();
            base.Dispose();
        }

        private static bool CanAdd<TValue>(Dictionary<string, TValue> table, string name, TValue value)
        {
            return !string.IsNullOrEmpty(name) && value != null && !table.ContainsKey(name);
        }
    }
}

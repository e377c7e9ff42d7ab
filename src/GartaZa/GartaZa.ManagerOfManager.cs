/*
 * Keeps a list of managers, each registered once, and drives them through their lifecycle in two
 * passes. Init calls Init on every manager, then StartUp on every manager. DisposeAllManager calls
 * DisposeBefore on all, then Dispose on all, destroys the object named by
 * AppObjConst.MonoManagerGo, and empties the list.
 */
using System;
using System.Collections.Generic;

namespace GartaZa
{
    /// <summary>
    /// 管理器的管理器
    /// </summary>
    public sealed class ManagerOfManager : Singleton<ManagerOfManager>
    {
     
        private List<InterfaceManager> allManager = new List<InterfaceManager>();
        public void Init()
        {
            foreach (var item in allManager)
            {
                item.Init();
            }

            // StartUp begins only after every manager's Init has returned, so one manager may use
            // another from StartUp.
            foreach (var item in allManager)
            {
                item.StartUp();
            }
        }

        public void AddManager(InterfaceManager interfaceManager)
        {
            // Adding the same manager twice is ignored, so its lifecycle methods run only once per
            // pass.
            if (!allManager.Contains(interfaceManager))
            {
                allManager.Add(interfaceManager);
            }
        }


        public  void DisposeAllManager()
        {
            foreach (var item in allManager)
            {
                item.DisposeBefore();
            }
            // Dispose runs only after every manager has had DisposeBefore.
            foreach (var item in allManager)
            {
                item.Dispose();
            }
            GeneralKit.Destroy(AppObjConst.MonoManagerGo);
            allManager.Clear();   
        }

        public override void Dispose()
        {
            base.Dispose();
            allManager.Clear();
            allManager = null;

        }
    }
}

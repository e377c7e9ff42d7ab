/*
 * Shows a popup with a horizontally paged list, and on scroll end flips the two indicators state1
 * and state2 to match the current page. Opening adds one to HallManager.openTipsTimes and
 * dispatches StopArrowTouch with false. Closing dispatches it with true and, when allowed, asks
 * for the OpenGameUI popup.
 */
using System;
using FGUI.ZM_Lobby_03;
using UnityEngine;
namespace GartaZa
{
    public class StatementViewModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }
    }

    public class StatementViewUI : BaseUI
    {
        private StatementViewUICtrl ctrl;
        private StatementViewModel model;
        private com_statement ui;
        private Action closeCallback;
        private Action open_sign;
        private bool is_get = false;
        private bool need_show;
        public StatementViewUI(StatementViewUICtrl ctrl) : base(ctrl)
        {
            uiName = "StatementViewUI";
            this.ctrl = ctrl;
        }
        
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Lobby_03";
            uiInfo.assetName = "com_statement";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
            // The cast gives null if the registered model is another type.
            model = BaseInterfaceManager<ModuleManager>.Instance.GetModel("StatementViewModel") as StatementViewModel;
        }

        protected override void OnClose()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.StopArrowTouch,true);
            // OpenGameUI is requested only when IsShowOpenGameUI allows it and openTipsTimes
            // equals 1. OnOpenBefore's increment makes that true after a first opening if nothing
            // else changes the counter.
            if (GameHelper.IsShowOpenGameUI()&&SingletonUnity<HallManager>.Instance.openTipsTimes==1)
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.OpenGameUI_Open);
            }
        }

        protected override void OnBind()
        {
            ui = baseUI as com_statement;
        }

        protected override void OnOpenBefore(object args)
        {
            // Counted before drawing, so OnClose sees this opening.
            SingletonUnity<HallManager>.Instance.openTipsTimes++;
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.StopArrowTouch,false);
            InitView();
        }

        protected override void OnOpen(object args)
        {
        }

        protected override void OnHide()
        {
        }

        protected override void OnDisplay(object args)
        {
        }


        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }
        
        #region private functions
        
        private void InitView()
        {
            // Each InitView call adds OnListScroll to the scroll-end event again.
            ui.list.scrollPane.onScrollEnd.Add(OnListScroll);
            ui.btn_back.SetClick(CtrlCloseUI);
        }

        private void OnListScroll()
        {
            // Page 0 highlights state1 and page 1 highlights state2; any other page leaves both as
            // they were.
            var index = ui.list.scrollPane.currentPageX;
            if (index == 0)
            {
                ui.state1.state.selectedIndex = 1;
                ui.state2.state.selectedIndex = 0;
            }else if (index == 1)
            {
                ui.state1.state.selectedIndex = 0;
                ui.state2.state.selectedIndex = 1;
            }
        }

        #endregion
    }
}

/*
 * Theme picker popup: three buttons choose ArrowTheme 0, 1 or 2, and a switch toggles
 * ArrowDarkTheme between 0 and 1. Each choice is written to DataMgr first and ThemeChange is
 * dispatched afterwards, so listeners read the stored value. Button states and click handlers are
 * set again in OnOpenBefore on each open from the stored values. StopArrowTouch is dispatched with
 * false on open and true on close.
 */
using FairyGUI;
using System;
using DG.Tweening;
using FGUI.Arrow_Theme;
using Newtonsoft.Json.Linq;

namespace GartaZa
{
    public class ArrowThemeUI : BaseUI
    {
        private ArrowThemeUICtrl ctrl;
        private ArrowThemeModel model;

        private com_theme ui;
        private Action closeCallback;
        private SuccessData successData_;
        private int time_count;
        
        public ArrowThemeUI(ArrowThemeUICtrl ctrl) : base(ctrl)
        {
            uiName = "ArrowThemeUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "Arrow_Theme";
            uiInfo.assetName = "com_theme";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            Dispatcher.Dispatch(GameMsg.StopArrowTouch,true);
        }
        protected override void OnBind()
        {
            ui = baseUI as com_theme;
        }

        protected override void OnOpenBefore(object args)
        {
            Dispatcher.Dispatch(GameMsg.StopArrowTouch,false);
            
            // The switch's state index is the ArrowDarkTheme value itself, so 0 and 1 map straight
            // to its two looks.
            ui.btn_switch.state.selectedIndex = DataMgr.ArrowDarkTheme.Value;
            SetBtnState();
            
            // btn_dark selects theme 0, btn_worm selects theme 1 and btn_colours selects theme 2.
            ui.btn_worm.SetClick(delegate
            {
                SetBtnClick(1);
            },false);
            ui.btn_dark.SetClick(delegate
            {
                SetBtnClick(0);
            },false);
            ui.btn_colours.SetClick(delegate
            {
                SetBtnClick(2);
            },false);
            ui.btn_switch.SetClick(delegate
            {
                // Flips 0 to 1; any other stored value, including 1, becomes 0.
                DataMgr.ArrowDarkTheme.Value = DataMgr.ArrowDarkTheme.Value == 0 ? 1 : 0;
                ui.btn_switch.state.selectedIndex = DataMgr.ArrowDarkTheme.Value;
                // ThemeChange carries no payload, so receivers must read the new value from
                // DataMgr.
                Dispatcher.Dispatch(GameMsg.ThemeChange,null);
            },false);
            
            ui.btn_close.SetClick(delegate
            {
                CtrlCloseUI();
            },false);
        }

        private void SetBtnClick(int index)
        {
            // Persisted before SetBtnState and the dispatch, since both read DataMgr.ArrowTheme
            // rather than index.
            DataMgr.ArrowTheme.Value = index;
            SetBtnState();
            Dispatcher.Dispatch(GameMsg.ThemeChange,null);
        }

        private void SetBtnState()
        {
            // The selected theme's button gets state 0 and stops taking touches, so it can't be
            // picked again; the other two get state 1 and stay touchable. A value outside 0-2
            // matches no case and leaves the buttons as they were.
            switch (DataMgr.ArrowTheme.Value)
            {
                case 0:
                    ui.btn_dark.touchable = false;
                    ui.btn_worm.touchable = true;
                    ui.btn_colours.touchable = true;
                    ui.btn_dark.state.selectedIndex = 0;
                    ui.btn_worm.state.selectedIndex = 1;
                    ui.btn_colours.state.selectedIndex = 1;
                    break;
                case 1:
                    ui.btn_dark.touchable = true;
                    ui.btn_worm.touchable = false;
                    ui.btn_colours.touchable = true;
                    ui.btn_dark.state.selectedIndex = 1;
                    ui.btn_worm.state.selectedIndex = 0;
                    ui.btn_colours.state.selectedIndex = 1;
                    break;
                case 2:
                    ui.btn_dark.touchable = true;
                    ui.btn_worm.touchable = true;
                    ui.btn_colours.touchable = false;
                    ui.btn_dark.state.selectedIndex = 1;
                    ui.btn_worm.state.selectedIndex = 1;
                    ui.btn_colours.state.selectedIndex = 0;
                    break;
            }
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
    }

}

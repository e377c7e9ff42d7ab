/*
 * Popup that hosts a web page over the hall, choosing one of two web view back ends from the
 * SDKOpenConfig passed on opening. With normal set, the SDK web view is shown using the fly_area
 * element's RectTransform. Otherwise the free web view opens _config.url after a 0.2 second delay.
 * Opening disables arrow touch and hides the broadcast; closing re-enables both, shows the hall
 * camera again and closes the web view the config selected. ClickBtn routes named button presses
 * to their handlers.
 */
using DG.Tweening;
using FairyGUI;
using FGUI.ZM_H5_15;
using PrivoVel.NetKit;
using UnityEngine;


namespace GartaZa
{
    public class H5UI : BaseUI
    {
        private H5UICtrl ctrl;
        
        
        private H5Model model;
        
        
        private com_webview ui;
        /// <summary>
        /// Kept from opening so OnClose closes the same kind of web view that was opened.
        /// </summary>
        private SDKOpenConfig _config;



        public H5UI(H5UICtrl ctrl) : base(ctrl)
        {
            this.uiName = "H5UI";
            this.ctrl = ctrl;
        }
        
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_H5_15";
            uiInfo.assetName = "com_webview";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            BaseDispatcher<GameDispatcher,uint,object>.Instance.Dispatch(GameMsg.StopArrowTouch,true);
            BaseDispatcher<GameDispatcher,uint,object>.Instance.Dispatch(GameMsg.showBroadCast);
            SingletonUnity<HallManager>.Instance.SetCameraVisible(true);
            

            // Reads the config stored by OnOpenBefore, so closing depends on that opening step
            // having run.
            if (_config.normal)
            {
              LhorionSdkManager.Instance.CloseWebView();
            }
            else
            {
                FreeWebViewManager.Instance.CloseWeb();
            }
        }

        protected override void OnBind()
        {
         
            this.ui = this.baseUI as com_webview;
        }

        protected override void OnOpenBefore(object args)
        {
            // Any other argument returns early, leaving no stored config and no close-button
            // handler.
            if(!(args is SDKOpenConfig data)){
                return;
            }
            _config = data;

            BaseDispatcher<GameDispatcher,uint,object>.Instance.Dispatch(GameMsg.StopArrowTouch,false);
            BaseDispatcher<GameDispatcher,uint,object>.Instance.Dispatch(GameMsg.hideBroadCast);
            
            
            
            
            if (_config.normal)
            {
                
                // The SDK web view receives fly_area's RectTransform rather than a URL.
                var feature_parent = ui.fly_area.displayObject.cachedTransform as RectTransform;
                LhorionSdkManager.Instance.ShowWebView(feature_parent);
            }
            else
            {
                DOVirtual.DelayedCall(0.2f, () =>
                {
                    FreeWebViewManager.Instance.OpenWeb(_config.url);
                });
                
            }
            
           
            
            CommonExpand.SetClick(ui.btn_close, () =>
            {
                 
                // Closing goes through the controller message instead of closing the view
                // directly.
                BaseDispatcher<UICtrlDispatcher,uint,object>.Instance.Dispatch(UICtrlMsg.H5UI_Close);
            });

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




        private void InitView()
        {
            
        }
        
        /// <summary>
        /// Only "flyBtn" and "rewardBtn" are handled, and any other name does nothing. A fly click
        /// also sends one collect_fly_number tracking event.
        /// </summary>
        public void ClickBtn(string name)
        {
            if (name == "flyBtn")
            {
                OnClickFlyCash();
                TrackKit.SendEvent(HallBehaviorTrack.Event , HallBehaviorTrack.Property.collect_fly_number, 1);
            }
            else if(name == "rewardBtn")
            {
                OnClickIcon();
            }
        }

        private void OnClickFlyCash()
        {
            
            
          

        }

        private void OnClickIcon()
        {
            
        }

        private void CheckShowFly()
        {
           
        }

      
    }
}

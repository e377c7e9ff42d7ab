/*
 * Login page on the normal layer. OnOpenBefore builds the view and then records the button-shown
 * funnel step; building the view starts the login button's looping Spine effect, wires the login,
 * privacy, space and error buttons, and hides the loading screen. Opening and closing fade over
 * 0.3 seconds. Closing also kills the pending tween and dispatches OpenBgUI_Close.
 */
using DG.Tweening;
using FairyGUI;
using FGUI.ZM_Login_05;
using Spine.Unity;

namespace GartaZa
{
    public class GameLoginUI : BaseUI
    {
        private GameLoginUICtrl ctrl;
        private GameLoginModel model;
        private com_login_page ui;
        private System.Action closeCallback;
        private DG.Tweening.Tween netFbloadBindLogin;

        public GameLoginUI(GameLoginUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "GameLoginUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Login_05";
            uiInfo.assetName = "com_login_page";
            uiInfo.layerType = UILayerType.Normal;
        }

        protected override void OnInit()
        {

        }

        protected override void OnClose()
        {
            netFbloadBindLogin?.Kill();
            CommonHelper.FadeOut(ui,0.3f);
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.OpenBgUI_Close);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_login_page;
        }

        protected override void OnOpenBefore(object args)
        {
            this.InitView();
            PrivoVel.NetKit.TrackKit.TrackLoginFunnel(PrivoVel.NetKit.LoginFunnelEventType.EnterButtonShow,"");
        }

        protected override void OnOpen(object args)
        {
            
             CommonHelper.FadeIn(ui, 0.3f);
        }
        protected override void AddListener()
        {
            
        }
        
        protected override void RemoveListener()
        {

        }
        private void InitView()
        {
            // closeCallback is passed to SetFx by reference. The returned SkeletonAnimation loops
            // its "animation" clip on track 0.
            SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.btn_login.anim, Fx_Type.fx_login_btn,ref closeCallback).state.SetAnimation(0,"animation",true);
            CommonExpand.SetClick(ui.btn_login, OnClickBtn,true);
            App.HideLoadingUI();
            
            //设置隐私和服务连接
            CommonExpand.SetClick(ui.text_privacy_user.text_privacy_user, OnClickPrivacy);
            // The rich-text link id picks the page: link_href opens terms (PrivacyUI_Open with 1),
            // and link_href1 opens privacy (with 0). Any other id is ignored.
            ui.text_privacy_user.text_privacy_user.onClickLink.Add((content) =>
            {
                var link = content.data as string;
                switch (link)
                {
                    case "link_href":
                        OnClickTerms();
                        break;
                    case "link_href1":
                        OnClickPrivacy();
                        break;
                }
            });
            CommonExpand.SetClick(ui.btn_space, OnclickSpace);
            //用来测试日志捕捉的
            CommonExpand.SetClick(ui.btn_error, OnClickError);
        }

        /// <summary>
        /// Wired to btn_space but does nothing when clicked.
        /// </summary>
        private void OnclickSpace()
        {
        }       
        /// <summary>
        /// Writing index 10 of a five-element array throws IndexOutOfRangeException. The exception
        /// is caught and its message sent to Debug.LogError, so log capture records an error
        /// without the game stopping.
        /// </summary>
        private void OnClickError()
        {
            var aaa = new int[5];

            try
            {
                UnityEngine.Debug.Log("tester This is a runtime error for testing purposes.");

                // Simulate an error by accessing an out-of-bounds index
                aaa[10] = 1;
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogError(ex.Message);
            }

        }
        
        /// <summary>
        /// Records the click funnel step before dispatching Game_Start, then closes this page,
        /// which runs the fade-out and the OpenBgUI_Close dispatch in OnClose.
        /// </summary>
        public void OnClickBtn()
        {
            PrivoVel.NetKit.TrackKit.TrackLoginFunnel(PrivoVel.NetKit.LoginFunnelEventType.EnterButtonClick,"");
            BaseDispatcher<CtrlDispatcher, uint, object>.Instance.Dispatch(CtrlMsg.Game_Start);
            CtrlCloseUI();
        }

        private void OnClickPrivacy()
        {
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PrivacyUI_Open, 0);
        }       
        private void OnClickTerms()
        {
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PrivacyUI_Open, 1);
        }
    }
}

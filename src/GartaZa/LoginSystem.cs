/*
 * Handles the Login message by sending a login request and routing the outcome. On success it
 * records AB tracking, syncs the server time and dispatches GetPlayData, which leads into the
 * player-data and config steps. On failure it closes the loading UI and opens a tips view whose
 * callback dispatches Login again, so retries loop through the same handler while the listener is
 * registered.
 */
using System;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.Events;
using PrivoVel.Common.Base;
namespace GartaZa
{
    /// <summary>
    /// 登陆相关
    /// </summary>
    public class LoginSystem : BaseSystem
    {
        private TimerTask timerTask;

        public LoginSystem(bool isAutoInit = true)
        {
            if (isAutoInit) Init();
        }

        // 登陆次数
        private int loginCount;

        public sealed override void Init()
        {
            base.Init();
            InitData();
            AddListener();
        }

        private void InitData()
        {
        }

        private void AddListener()
        {
            NetworkDispatcher.Instance.AddListener(NetworkMsg.Login, RequestLogin);
        }

        private void RemoveListener()
        {
            NetworkDispatcher.Instance.RemoveListener(NetworkMsg.Login, RequestLogin);
        }

        private void RequestLogin(object obj = null)
        {
            TrackKit.TrackLoginFunnel(LoginFunnelEventType.LoginSend,"");
            // The network tips UI stays open while the request is pending and is closed in the
            // callback whatever the result.
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.NetworkErrorTipsUI_Open);
            LoginKit.Instance.LoginRequest(SuperApplication.Instance.attribution, NetworkManager.haveSimCard, (isSuccess, loginData) =>
            {
                Debug.LogFormat("登陆结果： {0} {1}",isSuccess, loginData?.Enwp);
                TrackKit.TrackLoginFunnel(LoginFunnelEventType.LoginRecv,isSuccess ? "success" : "fail");
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.NetworkErrorTipsUI_Close);
                if (isSuccess)
                {
                    BIManager.Instance.TrackABConfig(loginData.IsMagic?30:15);
                    // The server timestamp is stored before GetPlayData is dispatched, so the
                    // later startup steps run with it set.
                    BaseInterfaceManager<DateTimeManager>.Instance.SetServerCurrTimestamp(loginData.LoginTime);
                    NetworkDispatcher.Instance.Dispatch(NetworkMsg.GetPlayData);
                }
                else
                {
                    LoginFail();
                }
            });
        }

        /// <summary>
        /// The retry action is passed to the tips view; invoking it re-enters RequestLogin through
        /// the dispatcher.
        /// </summary>
        private static void LoginFail()
        {
            void OnFail()
            {
                NetworkDispatcher.Instance.Dispatch(NetworkMsg.Login);
            }

            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.NetLoadingUI_Close);
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.TipsViewUI_Open, new Action(OnFail));
        }

        public override void Dispose()
        {
            base.Dispose();
            RemoveListener();
        }
    }
}

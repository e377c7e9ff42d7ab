/*
 * Logs in with device, app version, package and channel data, trying up to five times, and keeps
 * the request so it can be resent when the token expires. After a successful LoginRequest it sets
 * up the server clock, token cache and error log, starts the heartbeat and flushes tracking events
 * queued before login. The success flag and model written by DoLoginRequest are shared state, read
 * by LoginCoroutine and exposed to other kits such as TrackKit.
 */
using System.Collections;
using PrivoVel.Common;
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using PrivoVel.Net;
using UnityEngine;
using UnityEngine.Events;

namespace PrivoVel.NetKit
{
    public class LoginKit : SingletonMonoBehaviour<LoginKit>
    {
        private string _channel;
        private bool _sim;
        private bool _isFirstLoginSuccess = true;
        private bool _loginSuccess;
        private LoginModel _loginModel; // 登录数据
        private RequestLoginData _requestLoginData;
        private string _packName;

        public string Channel => _channel;
        
        public void LoginRequest(string channel, bool haveSimCard, UnityAction<bool, LoginModel> onCompleted)
        {
            _packName = ConfigManager.GameConfig.packageName;
            // A null or empty channel falls back to "organic"; the value is exposed through
            // Channel and used by login-funnel tracking.
            _channel = string.IsNullOrEmpty(channel) ? "organic" : channel;
            _sim = haveSimCard;
            // Stored in a field so ReauthenticateOnExpiration can resend the same payload later.
            _requestLoginData = new RequestLoginData
            {
                DeviceID = DeviceHelper.GetDeviceID("TestUser001"),
                AppVersion = Application.version,
                PackName = _packName,
                Channel = _channel,
                Sim = _sim
            };

            StartCoroutine(LoginCoroutine(_requestLoginData, (isSuccess, loginModel) =>
            {
                // Post-login setup runs before the caller's callback, so the callback already sees
                // the token cached and the heartbeat running.
                if (isSuccess)
                {
                    OnLoginSuccess();
                }

                onCompleted?.Invoke(isSuccess, loginModel);
            }));
        }

        /// <summary>
        /// Returned for the caller to run. It fails at once if LoginRequest never ran, and on
        /// success it only reports the result; OnLoginSuccess is not run on this path.
        /// </summary>
        public IEnumerator ReauthenticateOnExpiration(UnityAction<bool> onCompleted)
        {
            if (_requestLoginData == null)
            {
                Log.NetKit.Error("登录数据为空，重新登录失败", true);
                onCompleted?.Invoke(false);
                yield break;
            }

            yield return LoginCoroutine(_requestLoginData, (isSuccess, _) =>
            {
                onCompleted?.Invoke(isSuccess);
            });
        }

        private IEnumerator LoginCoroutine(RequestLoginData reqData, UnityAction<bool, LoginModel> onCompleted)
        {
            var attempt = 0;
            const int maxRetry = 5;

            // Five attempts with a 5-second pause before each retry, so at most four waits (20
            // seconds) on top of request time.
            while (attempt < maxRetry)
            {
                if (attempt > 0)
                {
                    Log.NetKit.Warning($"登录失败，重试第 {attempt} 次...", true);
                    yield return new WaitForSeconds(5f);
                }

                yield return DoLoginRequest(reqData);
                
                // Reads the field that DoLoginRequest has just written for this attempt.
                if (_loginSuccess)
                {
                    onCompleted?.Invoke(true, _loginModel);
                    yield break;
                }

                attempt++;
            }

            Log.NetKit.Error("登录最终失败", true);
            onCompleted?.Invoke(false, null);
        }

        private IEnumerator DoLoginRequest(RequestLoginData reqData)
        {
            yield return NetKit.Instance.PostAsync<LoginModel>("login", reqData, response =>
            {
                // Each response overwrites both fields, so a failed attempt sets LoginSuccess back
                // to false and may replace the model.
                _loginSuccess = response.IsSuccess;
                _loginModel = response.Data;
            }, false);
        }

        private void OnLoginSuccess()
        {
            Log.NetKit.Info("登录成功，处理登录后逻辑", true);
            
            // Relies on _loginModel from the successful response. The track flush runs last, after
            // LoginSuccess is already true, so queued events are posted rather than queued again.
            ServerClock.Init(_loginModel.LoginTime);
            TokenManager.Instance.UpdateTokenCache(_loginModel.Token, _loginModel.ExpiresAt);
            ErrorLogKit.Init(_loginModel.DebugLog);   
             
            HeartbeatKit.Instance.StartHeartbeat();
            
            StartCoroutine(TrackKit.NoSentTrackProcessing()); 
        }
        
        public LoginModel LoginModel => _loginModel;

        public bool LoginSuccess => _loginSuccess;
    }
}

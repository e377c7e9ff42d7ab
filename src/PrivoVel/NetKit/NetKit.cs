/*
 * Specializes the NetCore base as the app's network entry point, supplying its host, encryption
 * and token handling. In release builds, request and response text go through Cryptor; otherwise
 * the text passes through unchanged. The host also switches between the release and debug
 * addresses in NetworkConfig. For token renewal the base receives two delegates: one posts to
 * tokenRefresh, the other reruns login through LoginKit, and each reports either the new token and
 * expiry or null and 0. The public Post and PostAsync members forward unchanged to the base, and a
 * non-generic Post fixes the response type to object.
 */
using PrivoVel.Net;
using PrivoVel.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;

namespace PrivoVel.NetKit
{
    /// 网络框架的原汁原味是「域名host + 方法名method + 数据requestData + 回调onCompleted」，数据的目的地为服务器
    /// 这里在其基础上再包一层，将四要素简化为「方法名method + 数据requestData + 回调onCompleted」，统一由前端向服务器发送数据
    public class NetKit : NetCore<NetKit>
    {
        public void Init()
        {
            // 代码到此执行，框架的任务已完成。
            Log.NetKit.Info("NetworkKit Init！！！！！");
        }

        protected override string Encrypt(string text, string key = default)
        {
            // Encrypt and Decrypt test the same isRelease flag, so a non-release build both sends
            // and expects plain text.
            if (!ConfigManager.GameConfig.isRelease)
            {
                return text;
            }
            return Cryptor.Encrypt(text, key);
        }

        protected override string Decrypt(string text, string key = default)
        {
            if (!ConfigManager.GameConfig.isRelease)
            {
                return text;
            }
            return Cryptor.Decrypt(text, key);
        }

        protected override TokenManager.RefreshTokenDelegate RefreshTokenHandler()
        {
            return (UnityAction<string, long> onCompleted) =>
            {
                // The delegate returns the IEnumerator from PostAsync to its caller and posts no
                // request body, keeping withToken at its default of true.
                return PostAsync<RequestTokenData>("tokenRefresh", null, (ResponseData<RequestTokenData> response) =>
                {
                    if (response.IsSuccess)
                    {
                        string token = response.Data.Token;
                        long expiresAt = response.Data.ExpiresAt;
                        onCompleted?.Invoke(token, expiresAt);
                    }
                    else
                    {
                        // null and 0 are the failure signal to onCompleted.
                        onCompleted?.Invoke(null, 0);
                    }
                });
            };
        }

        protected override TokenManager.ReauthenticateDelegate ReauthenticateHandler()
        {
            // token 还需要重新生成
            return (UnityAction<string, long> onCompleted) =>
            {
                // On success the token is read from LoginKit.Instance.LoginModel, so the handler
                // depends on ReauthenticateOnExpiration having stored the new model first.
                return LoginKit.Instance.ReauthenticateOnExpiration((bool success) =>
                {
                    if (success)
                    {
                        var loginModel = LoginKit.Instance.LoginModel;
                        onCompleted?.Invoke(loginModel.Token, loginModel.ExpiresAt);
                    }
                    else
                    {
                        onCompleted?.Invoke(null, 0);
                    }
                });
            };
        }

        protected override NetCoreModel ProvideConfig()
        {
            NetworkConfig config = ConfigManager.NetworkConfig;
            return new NetCoreModel
            {
                RequestHost = ConfigManager.GameConfig.isRelease ? config.releaseHost : config.debugHost,
                ConnMode = config.connectionMode,
            };
        }

        /// <summary>
        /// The new modifier hides the base member so callers reach it through NetKit itself; the
        /// body only forwards all arguments.
        /// </summary>
        public new IEnumerator PostAsync<T>(string path, object requestData = null, UnityAction<ResponseData<T>> onCompleted = null, bool withToken = true, Dictionary<string, string> headers = null)
        {
            return base.PostAsync<T>(path, requestData, onCompleted, withToken, headers);
        }

        /// <summary>
        /// Non-generic form that fixes T to object, for callers that do not need a typed response.
        /// </summary>
        public void Post(string path, object requestData = null, UnityAction<ResponseData<object>> onCompleted = null, bool withToken = true, bool useCoroutine = true, Dictionary<string, string> headers = null)
        {
            base.Post<object>(path, requestData, onCompleted, withToken, useCoroutine, headers);
        }

        public new void Post<T>(string path, object requestData = null, UnityAction<ResponseData<T>> onCompleted = null, bool withToken = true, bool useCoroutine = true, Dictionary<string, string> headers = null)
        {
            base.Post<T>(path, requestData, onCompleted, withToken, useCoroutine, headers);
        }
    }
}

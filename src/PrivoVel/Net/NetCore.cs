using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.Common.Helper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace PrivoVel.Net
{
    public abstract class NetCore<TC> : SingletonMonoBehaviour<TC> where TC : MonoBehaviour
    {
        protected abstract string Encrypt(string text, string key);

        protected abstract string Decrypt(string text, string key);

        protected abstract TokenManager.RefreshTokenDelegate RefreshTokenHandler();

        protected abstract TokenManager.ReauthenticateDelegate ReauthenticateHandler();

        protected abstract NetCoreModel ProvideConfig();

        /// <summary>
        /// Seconds; used both as the network-wait limit and as the request timeout.
        /// </summary>
        private const int Timeout = 15;
        private NetCoreModel _config;

        /// <summary>
        /// Stays false when the config is null, so every coroutine request then fails at once with
        /// Code -1.
        /// </summary>
        private bool _isInit;

        private int _requestCounter;
        private string _requestHost;

        private void Awake()
        {
            InternalInit();
        }

        private void InternalInit()
        {
            // The checker and the token handlers are set up before the config check, so they are
            // ready even when the config is missing.
            NetChecker.Instance.Init();

            TokenManager.Instance.InitHandlers(RefreshTokenHandler(), ReauthenticateHandler());

            _config = ProvideConfig();
            if (_config == null)
            {
                Log.Net.Error($"网络配置为空,请检查！！！！");
                return;
            }

            _isInit = true;
            _requestHost = _config.RequestHost;

            Log.Net.Info($"Host is: {_config.RequestHost}");
            if (_config.ConnMode == ConnectionMode.WebSocket)
                WebSocketService.Instance.Init(GetWsUrl());
        }

        private string GetApiUrl()
        {
            return $"https://{_requestHost}/api/";
        }

        private string GetWsUrl()
        {
            return $"wss://{_requestHost}/ws/";
        }

        /// <summary>
        /// Post's callback is wrapped to flip done after onCompleted. Every branch of PostInternal
        /// invokes the callback once, so the wait ends.
        /// </summary>
        protected IEnumerator PostAsync<T>(
            string path,
            object requestData = null,
            UnityAction<ResponseData<T>> onCompleted = null,
            bool withToken = true,
            Dictionary<string, string> headers = null)
        {
            var done = false;

            Post<T>(path, requestData, response =>
            {
                onCompleted?.Invoke(response);
                done = true;
            }, withToken, true, headers);

            yield return new WaitUntil(() => done);
        }

        protected void Post<T>(
            string path,
            object requestData = null,
            UnityAction<ResponseData<T>> onCompleted = null,
            bool withToken = true,
            bool useCoroutine = true,
            Dictionary<string, string> headers = null)
        {
            // The non-coroutine path skips the init, network and token checks and never invokes
            // onCompleted.
            if (useCoroutine)
                StartCoroutine(PostInternal(path, requestData, onCompleted, withToken, headers));
            else
                SendWebRequest(path, requestData, withToken, headers);
        }

        private IEnumerator PostInternal<T>(
            string path,
            object requestData,
            UnityAction<ResponseData<T>> onCompleted,
            bool withToken = true,
            Dictionary<string, string> headers = null)
        {
            var response = new ResponseData<T>();

            if (!_isInit)
            {
                Log.Net.Error($"NetworkKit模块未完成初始化 请检查！！！ ");
                response.Code = -1;
                response.Msg = "NetworkKit module has not been initialized yet";
                onCompleted?.Invoke(response);
                yield break;
            }

            var isNetworkOk = false;
            // Waits up to 15 s, checking the connection each second.
            yield return NetChecker.Instance.WaitUntilNetworkConnected(Timeout, 1f, result => isNetworkOk = result);
            if (!isNetworkOk)
            {
                response.Code = -1;
                response.Msg = "Network status abnormal.";
                onCompleted?.Invoke(response);
                yield break;
            }

            if (withToken)
            {
                string token = null;
                yield return TokenManager.Instance.GetToken(result => token = result);

                if (string.IsNullOrEmpty(token))
                {
                    response.Code = -1;
                    response.Msg = "Token acquisition failed.";
                    onCompleted?.Invoke(response);
                    yield break;
                }

                // A dictionary passed in by the caller gets x-token written into it directly.
                headers ??= new Dictionary<string, string>();
                headers["x-token"] = token;
            }


            yield return SendRequest(path, requestData, onCompleted, headers);
        }


        private IEnumerator SendRequest<T>(
            string path,
            object requestData,
            UnityAction<ResponseData<T>> onCompleted = null,
            Dictionary<string, string> headers = null)
        {
            var requestId = GetNextRequestId();
            // Null request data is replaced by a plain object, so a body is always serialized.
            var requestJson = (requestData ?? new object()).ToJsonIndented();
            // The using declaration disposes the request when this coroutine ends, after the
            // callback.
            using var unityWebRequest = CreatePostRequest(path, requestJson, headers);

            Log.Net.Info($"[Req:{requestId}] | Path: {path} | Body: {requestJson}");

            yield return unityWebRequest.SendWebRequest();

            var response = new ResponseData<T>();
            if (unityWebRequest.result != UnityWebRequest.Result.Success)
            {
                Log.Net.Error($"[Resp:{requestId}] | Path: {path} | Error: {unityWebRequest.error}");
                response.Code = -1;
                response.Msg = unityWebRequest.error;
                onCompleted?.Invoke(response);
                yield break;
            }

            var resultText = unityWebRequest.downloadHandler.text;

            // The reply may arrive as a JSON string in quotes. One pair of quotes is stripped,
            // then the text is decrypted with the host as key. Blank text is parsed as is.
            if (!resultText.IsNullOrWhiteSpace()) resultText = Decrypt(UnquoteString(resultText), _requestHost);

            var responseObj = resultText.ToObject<ResponseData<object>>();

            // Code 0 means success. Data is serialized again and parsed as T to get a typed
            // object. When T is string, Data's text is used directly, and null becomes "".
            if (responseObj != null && responseObj.Code == 0)
            {
                Log.Net.Info($"[Resp:{requestId}] | Path: {path} | Result: {resultText}");
                if (typeof(T) == typeof(string))
                    response.Data = (T)(object)(responseObj.Data?.ToString() ?? "");
                else
                    response.Data = JsonConvert.SerializeObject(responseObj.Data).ToObject<T>();
            }
            else
            {
                Log.Net.Warning($"[Resp:{requestId}] | Path: {path} | Result: {resultText}");
                // -2 marks a reply that could not be parsed into the envelope.
                response.Code = responseObj?.Code ?? -2;
                response.Msg = responseObj?.Msg ?? "未知错误";
            }

            onCompleted?.Invoke(response);
        }


        private UnityWebRequest CreatePostRequest(
            string path,
            string requestJson,
            Dictionary<string, string> headers = null)
        {
            path = Encrypt(path, _requestHost);
            requestJson = Encrypt(requestJson, _requestHost);
            var request = new UnityWebRequest(GetApiUrl() + path, "POST")
            {
                uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(requestJson)),
                downloadHandler = new DownloadHandlerBuffer(),
                timeout = Timeout
            };
            SetRequestHeaders(request, headers);
            return request;
        }

        private void SetRequestHeaders(UnityWebRequest request, Dictionary<string, string> headers)
        {
            // The JSON content type is always set. Caller headers with null values are skipped.
            request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");

            if (headers == null)
                return;

            var validHeaders = headers.Where(kvp => kvp.Value != null);
            foreach (var kvp in validHeaders) request.SetRequestHeader(kvp.Key, kvp.Value);
        }


        private int GetNextRequestId()
        {
            // Ids start at 1 and appear in both the request and response logs.
            return Interlocked.Increment(ref _requestCounter);
        }

        /// <summary>
        /// Strips only one outer pair of double quotes: "abc" with its quotes becomes abc. Strings
        /// shorter than two characters, or without both quotes, come back unchanged.
        /// </summary>
        private static string UnquoteString(string input)
        {
            if (!string.IsNullOrEmpty(input) && input.Length >= 2 && input[0] == '"' && input[^1] == '"')
                return input[1..^1];

            return input;
        }

        /// <summary>
        /// Sends and returns immediately. The reply is never read. The token is taken from the
        /// cache without the validity check that GetToken does.
        /// </summary>
        private void SendWebRequest(string url, object requestData = null, bool withToken = false,
            Dictionary<string, string> header = null)
        {
            if (withToken)
            {
                header ??= new Dictionary<string, string>();

                header["x-token"] = TokenManager.Instance.CachedToken;
            }

            var id = GetNextRequestId();
            var data = (requestData ?? new object()).ToJsonIndented();
            var request = CreatePostRequest(url, data, header);
            Log.Net.Info($"[Req:{id}] | Path: {url} | Body: {data}");
            request.SendWebRequest();
        }
    }
}

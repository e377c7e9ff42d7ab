/*
 * Keeps a NativeWebSocket connection to one URL, raises its open, message, close and error
 * notifications as events, and re-establishes the connection when the network returns. Init stores
 * the URL, subscribes the internal handlers and connects. Update delivers queued socket events
 * every frame. Once OnOpen has set IsInitComplete, Update uses NetChecker to close an open socket
 * after more than 5 s offline, and reconnects when the network is reported connected while the
 * socket is missing or closed. Incoming bytes are decoded as UTF-8 and handed to WebSocketTools;
 * outgoing objects are sent as UTF-8 JSON.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NativeWebSocket;
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using UnityEngine;

namespace PrivoVel.Net
{
    public class WebSocketService : SingletonMonoBehaviour<WebSocketService>
    {
        private const float OffLineDecisionTime = 5f; //断网结束连接时间
        /// <summary>
        /// Set once a bind has been sent; every later open re-sends the cached token from
        /// TokenManager.
        /// </summary>
        private bool _bindToken; //需要重连后绑定token
        /// <summary>
        /// Seconds spent without a connection status of Connected; reset to 0 as soon as the status
        /// returns.
        /// </summary>
        private float _offlineDuration;

        private string _url;
        private NativeWebSocket.WebSocket _webSocket;
        public event Action OnOpenAction;
        public event Action<string> OnMessageAction;
        public event Action<WebSocketCloseCode> OnCloseAction;
        public event Action<string> OnErrorAction;


        private void Update()
        {
            // NativeWebSocket queues its events, and dispatching them here makes the OnOpen,
            // OnMessage, OnClose and OnError lambdas run from Update.
            _webSocket?.DispatchMessageQueue();

            if (IsInitComplete)
            {
                if (NetChecker.Instance.GetConnectionStatus() == ConnectionStatus.Connected)
                {
                    _offlineDuration = 0;
                    // Disconnect sets _webSocket to null, so a socket closed after 5 s offline is
                    // rebuilt here once NetChecker reports Connected again.
                    if (_webSocket is null || _webSocket.State == WebSocketState.Closed)
                    {
                        Log.Net.Warning("网络恢复 重连");
                        TryReconnect();
                    }
                }
                else
                {
                    _offlineDuration += Time.deltaTime;
                    // Example: after 5.1 s offline an open socket is closed; sockets that are
                    // still connecting are left alone.
                    if (_offlineDuration > OffLineDecisionTime && _webSocket != null && _webSocket.State == WebSocketState.Open)
                    {
                        Log.Net.Warning("断网 主动结束连接");
                        Disconnect();
                    }
                }
            }
        }


        private async void OnApplicationQuit()
        {
            await Disconnect();
        }

        private void InitGmTool()
        {
        }

        /// <summary>
        /// Each call adds the four handlers to the events again.
        /// </summary>
        public async void Init(string url)
        {
            InitGmTool();
            NetChecker.Instance.SetUsePingCheck(true);
            Log.Net.Info("Initializing WebSocket service. Url: " + url);

            _url = url;

            //添加链接，发送消息，关闭连接时的回调函数
            OnOpenAction += OnOpen;
            OnMessageAction += OnMessage;
            OnErrorAction += OnError;
            OnCloseAction += OnClose;
            //创建连接
            await Connect();
        }


        /// <summary>
        /// Messages are dropped with a warning rather than queued when no socket exists or it is
        /// not open.
        /// </summary>
        private void Send(object data)
        {
            //发送消息
            if (_webSocket == null)
            {
                Log.Net.Warning("webSocket is null");
                return;
            }

            if (_webSocket.State != WebSocketState.Open)
            {
                Log.Net.Warning("webSocket.State != Open");
                return;
            }

            var jsonData = JsonConvert.SerializeObject(data);
            var bytes = Encoding.UTF8.GetBytes(jsonData);
            _webSocket.Send(bytes);
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <returns></returns>
        public async Task Disconnect()
        {
            // The field is cleared before awaiting Close, so Update and Send already treat the
            // connection as gone while it is closing.
            if (_webSocket != null)
            {
                var temp = _webSocket;
                _webSocket = null;
                await temp.Close();
            }
        }

        /// <summary>
        /// 内部维护一个 websocket 连接
        /// </summary>
        private async Task Connect()
        {
            // An open or connecting socket is kept; in any other state a new instance replaces the
            // field and gets fresh handlers.
            if (_webSocket is not null && _webSocket.State is WebSocketState.Open or WebSocketState.Connecting)
            {
                Log.Net.Warning("WebSocket is already connected or connecting.");
                return;
            }

            _webSocket = new NativeWebSocket.WebSocket(_url);
            _webSocket.OnOpen += () =>
            {
                Log.Net.Info("WebSocket connected.");
                OnOpenAction?.Invoke();
            };
            _webSocket.OnMessage += (bytes) =>
            {
                var message = Encoding.UTF8.GetString(bytes);
                Log.Net.Info("Message received: " + message);
                OnMessageAction?.Invoke(message);
            };
            _webSocket.OnClose += (code) =>
            {
                Log.Net.Info($"WebSocket disconnected with code: {code}");
                OnCloseAction?.Invoke(code);
            };
            _webSocket.OnError += (error) =>
            {
                Log.Net.Error("WebSocket error: " + error);
                OnErrorAction?.Invoke(error);
            };

            try
            {
                // A failed connect is logged and handed to TryReconnect.
                await _webSocket.Connect();
            }
            catch (Exception ex)
            {
                Log.Net.Error("WebSocket connection failed: " + ex.Message);
                TryReconnect();
            }
        }

        private void OnOpen()
        {
            IsInitComplete = true;
            if (_bindToken)
            {
                BindToken(TokenManager.Instance.CachedToken);
            }
        }

        private void OnClose(WebSocketCloseCode closeCode)
        {
        }

        //服务器返回消息处理
        private void OnMessage(string message)
        {
            var res = WebSocketTools.DeserializeResponse(message);
            WebSocketTools.ProcessResponseData(res);
        }

        private void OnError(string errorMsg)
        {
        }

        /// <summary>
        /// Makes up to 5 Connect calls and waits 2000 ms only after a call that throws; it returns
        /// after the first call that completes.
        /// </summary>
        private async void TryReconnect()
        {
            var maxRetries = 5; // 限制最大重连次数
            var attempt = 0;

            while (attempt < maxRetries)
            {
                attempt++;
                Log.Net.Info($"Attempting to reconnect... (Attempt {attempt}/{maxRetries})");

                try
                {
                    await Connect();
                    Log.Net.Info("Reconnected successfully.");
                    return; // 重新连接成功，退出循环
                }
                catch (Exception ex)
                {
                    Log.Net.Error($"Reconnection attempt {attempt} failed: {ex.Message}");
                    await Task.Delay(2000); // 两秒钟后重试
                }
            }

            Log.Net.Error("Max reconnection attempts reached. Connection failed.");
        }


        /// <summary>
        /// 绑定token
        /// </summary>
        public void BindToken(string token)
        {
            // Sends the token with command code 4097 and sets _bindToken even when Send drops the
            // message, so the token is sent again on the next open.
            Send(new WebSocketData { cmd = 4097, token = token });
            _bindToken = true;
        }
        
        /// <summary>
        /// 发送心跳包
        /// </summary>
        public void SendHeartbeat()
        {
            Send(new WebSocketData { cmd = 4098 });
        }
    }
}

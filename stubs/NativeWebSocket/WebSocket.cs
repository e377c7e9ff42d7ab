// Stand-in for the NativeWebSocket library's NativeWebSocket.WebSocket: a small working
// replacement over System.Net.WebSockets.ClientWebSocket. The socket works on background
// threads; its open, message, error and close events are queued and delivered on the caller's
// thread by DispatchMessageQueue, which the owner calls once a frame. A self-signed server
// certificate is accepted on a loopback address only.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Security;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace NativeWebSocket
{
    public delegate void WebSocketOpenEventHandler();

    public delegate void WebSocketMessageEventHandler(byte[] data);

    public delegate void WebSocketErrorEventHandler(string errorMsg);

    public delegate void WebSocketCloseEventHandler(WebSocketCloseCode closeCode);

    public enum WebSocketState
    {
        Connecting,
        Open,
        Closing,
        Closed
    }

    // The close status the server sent (RFC 6455 codes); Abnormal when the connection dropped
    // without one.
    public enum WebSocketCloseCode
    {
        NotSet = 0,
        Normal = 1000,
        Abnormal = 1006
    }

    public class WebSocket
    {
        private readonly Uri _uri;
        private readonly ConcurrentQueue<Action> _events = new ConcurrentQueue<Action>();
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
        private ClientWebSocket _socket;
        private volatile WebSocketState _state = WebSocketState.Closed;

        public WebSocket(string url)
        {
            _uri = new Uri(url);
        }

        public event WebSocketOpenEventHandler OnOpen;
        public event WebSocketMessageEventHandler OnMessage;
        public event WebSocketErrorEventHandler OnError;
        public event WebSocketCloseEventHandler OnClose;

        public WebSocketState State
        {
            get { return _state; }
        }

        // Connects, then receives until the connection ends; the task completes when it is
        // closed. Failures are reported through OnError and OnClose.
        public async Task Connect()
        {
            var closeCode = WebSocketCloseCode.Abnormal;
            try
            {
                _state = WebSocketState.Connecting;
                _socket = new ClientWebSocket();
                _socket.Options.RemoteCertificateValidationCallback = AcceptCertificate;
                await _socket.ConnectAsync(_uri, CancellationToken.None).ConfigureAwait(false);
                _state = WebSocketState.Open;
                _events.Enqueue(() => OnOpen?.Invoke());
                closeCode = await Receive().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                string message = e.Message;
                _events.Enqueue(() => OnError?.Invoke(message));
            }
            finally
            {
                _state = WebSocketState.Closed;
                _socket?.Dispose();
                _events.Enqueue(() => OnClose?.Invoke(closeCode));
            }
        }

        public async Task Send(byte[] bytes)
        {
            if (_state != WebSocketState.Open)
            {
                return;
            }
            await _sendLock.WaitAsync().ConfigureAwait(false);
            try
            {
                await _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Binary, true,
                    CancellationToken.None).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                string message = e.Message;
                _events.Enqueue(() => OnError?.Invoke(message));
            }
            finally
            {
                _sendLock.Release();
            }
        }

        public async Task Close()
        {
            if (_state != WebSocketState.Open)
            {
                return;
            }
            _state = WebSocketState.Closing;
            try
            {
                await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty,
                    CancellationToken.None).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                string message = e.Message;
                _events.Enqueue(() => OnError?.Invoke(message));
                _socket.Abort();
            }
        }

        // Delivers the queued events, in order, on the calling thread.
        public void DispatchMessageQueue()
        {
            while (_events.TryDequeue(out Action e))
            {
                e();
            }
        }

        private async Task<WebSocketCloseCode> Receive()
        {
            var buffer = new byte[8192];
            while (_socket.State == System.Net.WebSockets.WebSocketState.Open ||
                   _socket.State == System.Net.WebSockets.WebSocketState.CloseSent)
            {
                using (var message = new MemoryStream())
                {
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None)
                            .ConfigureAwait(false);
                        message.Write(buffer, 0, result.Count);
                    }
                    while (!result.EndOfMessage);

                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        if (_socket.State == System.Net.WebSockets.WebSocketState.CloseReceived)
                        {
                            await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty,
                                CancellationToken.None).ConfigureAwait(false);
                        }
                        return result.CloseStatus.HasValue
                            ? (WebSocketCloseCode)(int)result.CloseStatus.Value
                            : WebSocketCloseCode.NotSet;
                    }
                    byte[] data = message.ToArray();
                    _events.Enqueue(() => OnMessage?.Invoke(data));
                }
            }
            return WebSocketCloseCode.Abnormal;
        }

        private bool AcceptCertificate(object sender, X509Certificate certificate, X509Chain chain,
            SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None || UnityEngine.Networking.UnityWebRequest.IsLoopback(_uri.Host);
        }
    }
}

// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: real HTTP through one shared
// HttpClient (file:// URLs read the local file). The request runs in the background; its result
// is reported on the host thread during a frame, with result and error as Unity reports them.
// A server certificate that does not validate is accepted only from a loopback host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress = 0,
            Success = 1,
            ConnectionError = 2,
            ProtocolError = 3,
            DataProcessingError = 4
        }

        private const string kHttpVerbGET = "GET";

        private static readonly HttpClient s_Client = CreateClient();

        internal static HttpClient SharedClient
        {
            get { return s_Client; }
        }

        private readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private UnityWebRequestAsyncOperation m_Operation;
        private CancellationTokenSource m_Cancel;
        private bool m_Sent;
        private bool m_Done;
        private bool m_Disposed;

        public UnityWebRequest()
        {
            method = kHttpVerbGET;
        }

        public UnityWebRequest(string url) : this()
        {
            this.url = url;
        }

        public UnityWebRequest(string url, string method) : this(url)
        {
            this.method = method;
        }

        public string url { get; set; }

        public string method { get; set; }

        // Seconds; 0 means no timeout.
        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public UploadHandler uploadHandler { get; set; }

        public Result result { get; private set; } = Result.InProgress;

        public string error { get; private set; }

        public bool isDone
        {
            get { return m_Done; }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerBuffer() };
        }

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            }
            if (value == null)
            {
                throw new ArgumentException("Cannot set a Request header with a null");
            }
            m_RequestHeaders[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Disposed)
            {
                throw new ObjectDisposedException(nameof(UnityWebRequest));
            }
            if (m_Sent)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
            }
            m_Sent = true;
            m_Operation = new UnityWebRequestAsyncOperation(this);
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0)
            {
                m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            }
            Uri target;
            if (!Uri.TryCreate(url, UriKind.Absolute, out target))
            {
                var outcome = new Outcome { Error = "Cannot resolve destination host" };
                EngineHost.Post(() => Finish(outcome));
                return m_Operation;
            }
            if (target.IsFile)
            {
                string path = target.LocalPath;
                EngineHost.Track(Task.Run(() => ReadFile(path)).ContinueWith(t => EngineHost.Post(() => Finish(t.Result))));
                return m_Operation;
            }
            HttpRequestMessage message;
            try
            {
                message = BuildMessage(target);
            }
            catch (Exception e)
            {
                var outcome = new Outcome { Error = "Unable to build request: " + e.Message };
                EngineHost.Post(() => Finish(outcome));
                return m_Operation;
            }
            CancellationToken token = m_Cancel.Token;
            EngineHost.Track(Task.Run(() => Send(message, token)).ContinueWith(t => EngineHost.Post(() => Finish(t.Result))));
            return m_Operation;
        }

        public void Abort()
        {
            if (!m_Sent || m_Done)
            {
                return;
            }
            m_Cancel?.Cancel();
            Finish(new Outcome { Error = "Request aborted" });
        }

        public void Dispose()
        {
            if (m_Disposed)
            {
                return;
            }
            if (m_Sent && !m_Done)
            {
                m_Cancel?.Cancel();
            }
            m_Disposed = true;
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }

        private sealed class Outcome
        {
            public string Error;
            public long StatusCode;
            public string ReasonPhrase;
            public byte[] Body;
        }

        private HttpRequestMessage BuildMessage(Uri target)
        {
            var message = new HttpRequestMessage(new HttpMethod(string.IsNullOrEmpty(method) ? kHttpVerbGET : method), target);
            byte[] body = uploadHandler?.data;
            if (body != null)
            {
                message.Content = new ByteArrayContent(body);
                m_RequestHeaders.TryGetValue("Content-Type", out string contentType);
                // Unity's default for a raw body when no Content-Type header is set.
                contentType = contentType ?? "application/octet-stream";
                message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            foreach (var pair in m_RequestHeaders)
            {
                if (string.Equals(pair.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (!message.Headers.TryAddWithoutValidation(pair.Key, pair.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
                }
            }
            if (!m_RequestHeaders.ContainsKey("User-Agent"))
            {
                message.Headers.TryAddWithoutValidation("User-Agent", "UnityPlayer/" + Application.unityVersion + " (UnityWebRequest/1.0)");
            }
            return message;
        }

        private async Task<Outcome> Send(HttpRequestMessage message, CancellationToken token)
        {
            try
            {
                using (message)
                using (HttpResponseMessage response = await s_Client.SendAsync(message, token).ConfigureAwait(false))
                {
                    return new Outcome
                    {
                        StatusCode = (long)response.StatusCode,
                        ReasonPhrase = response.ReasonPhrase,
                        Body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false)
                    };
                }
            }
            catch (OperationCanceledException)
            {
                return new Outcome { Error = token.IsCancellationRequested && !m_Disposed ? "Request timeout" : "Request aborted" };
            }
            catch (Exception e)
            {
                return new Outcome { Error = DescribeFailure(e) };
            }
        }

        private static Outcome ReadFile(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return new Outcome { Error = "Cannot connect to destination host" };
                }
                return new Outcome { StatusCode = 200, ReasonPhrase = "OK", Body = File.ReadAllBytes(path) };
            }
            catch (Exception)
            {
                return new Outcome { Error = "Cannot connect to destination host" };
            }
        }

        private static string DescribeFailure(Exception e)
        {
            for (Exception inner = e; inner != null; inner = inner.InnerException)
            {
                if (inner is AuthenticationException)
                {
                    return "Unable to complete SSL connection";
                }
                if (inner is SocketException se)
                {
                    switch (se.SocketErrorCode)
                    {
                        case SocketError.HostNotFound:
                        case SocketError.NoData:
                        case SocketError.TryAgain:
                            return "Cannot resolve destination host";
                        case SocketError.TimedOut:
                            return "Request timeout";
                        default:
                            return "Cannot connect to destination host";
                    }
                }
                if (inner is IOException)
                {
                    return "Failed to receive data";
                }
            }
            return "Cannot connect to destination host";
        }

        // On the host thread: records the outcome, fills the download handler and completes the operation.
        private void Finish(Outcome outcome)
        {
            if (m_Done)
            {
                return;
            }
            m_Done = true;
            if (outcome.Error != null)
            {
                result = Result.ConnectionError;
                error = outcome.Error;
            }
            else
            {
                string processingError = null;
                if (!m_Disposed && downloadHandler != null)
                {
                    processingError = downloadHandler.Receive(outcome.Body ?? new byte[0]);
                }
                if (outcome.StatusCode >= 400)
                {
                    result = Result.ProtocolError;
                    error = "HTTP/1.1 " + outcome.StatusCode + " " + (string.IsNullOrEmpty(outcome.ReasonPhrase)
                        ? ReasonPhraseOf(outcome.StatusCode) : outcome.ReasonPhrase);
                }
                else if (processingError != null)
                {
                    result = Result.DataProcessingError;
                    error = processingError;
                }
                else
                {
                    result = Result.Success;
                }
            }
            m_Cancel?.Dispose();
            m_Cancel = null;
            m_Operation.Complete();
        }

        private static string ReasonPhraseOf(long code)
        {
            string name = Enum.GetName(typeof(HttpStatusCode), (int)code);
            if (name == null)
            {
                return "Unknown";
            }
            var text = new System.Text.StringBuilder();
            foreach (char c in name)
            {
                if (char.IsUpper(c) && text.Length > 0)
                {
                    text.Append(' ');
                }
                text.Append(c);
            }
            return text.ToString();
        }

        internal static bool IsLoopback(string host)
        {
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return IPAddress.TryParse(host.Trim('[', ']'), out IPAddress address) && IPAddress.IsLoopback(address);
        }

        private static HttpClient CreateClient()
        {
            // Cookies from responses are neither kept nor sent again here, unlike Unity, which
            // keeps a cookie cache between requests.
            var handler = new HttpClientHandler
            {
                AllowAutoRedirect = true,
                MaxAutomaticRedirections = 32,
                UseCookies = false,
                AutomaticDecompression = DecompressionMethods.All,
                ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) =>
                    errors == SslPolicyErrors.None || (request.RequestUri != null && IsLoopback(request.RequestUri.Host))
            };
            return new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; internal set; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerTexture() };
        }
    }
}

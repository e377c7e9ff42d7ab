// Stand-in for the game's server and CDN host: HTTPS on loopback with a self-signed certificate
// made at start, started in-process. POST /api/{path} goes to GameApi; GET /cdn/{setting}.json is
// the configuration document; any image or video path gets blank placeholder art (see Cdn).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace GameServer
{
    public sealed class GameServerHost : IDisposable
    {
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private readonly WebApplication _app;
        private readonly GameApi _api;
        private bool _stopped;

        /// <summary>
        /// The bound address as host:port (the port the system gave when port 0 was asked).
        /// </summary>
        public string Host { get; private set; }

        public string BaseUrl => $"https://{Host}/";

        /// <summary>
        /// The login reply's cdn_url.
        /// </summary>
        public string CdnUrl => BaseUrl + "cdn/";

        public GameServerOptions Options { get; }

        /// <summary>
        /// Accounts, tokens, cloud saves and orders (accounts and cloud saves kept in the data folder).
        /// </summary>
        public GameState State { get; }

        private GameServerHost(string hostName, IPEndPoint endPoint, GameServerOptions options)
        {
            Options = options;
            State = new GameState(options.ClockOffsetSeconds, options.DataFolder);
            _api = new GameApi(State, options, () => BaseUrl, () => CdnUrl);

            var builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions());
            // The host process owns Ctrl+C and SIGTERM; the embedded server takes no part in them.
            builder.Services.AddSingleton<IHostLifetime, EmbeddedLifetime>();
            builder.WebHost.UseKestrelCore();
            var certificate = MakeCertificate(hostName);
            builder.WebHost.ConfigureKestrel(kestrel =>
            {
                kestrel.Listen(endPoint, listen => listen.UseHttps(certificate));
            });
            _app = builder.Build();
            _app.Run(HandleAsync);
            // Started, stopped and disposed off the caller's context: the engine's main thread has
            // one whose posts wait for the next frame.
            Task.Run(() => _app.StartAsync()).GetAwaiter().GetResult();

            var address = _app.Services.GetRequiredService<IServer>().Features
                .Get<IServerAddressesFeature>()?.Addresses.FirstOrDefault();
            int port = endPoint.Port;
            if (address != null && Uri.TryCreate(address, UriKind.Absolute, out var uri))
                port = uri.Port;
            Host = $"{hostName}:{port}";
        }

        /// <summary>
        /// Starts the stand-in on host:port, e.g. "127.0.0.1:7443" (port 0 takes a free port;
        /// Host then tells which). Returns once it listens.
        /// </summary>
        public static GameServerHost Start(string hostAndPort, GameServerOptions options)
        {
            if (string.IsNullOrWhiteSpace(hostAndPort))
                throw new ArgumentException("host:port is required", nameof(hostAndPort));
            int colon = hostAndPort.LastIndexOf(':');
            if (colon <= 0 || !int.TryParse(hostAndPort.Substring(colon + 1), out int port))
                throw new ArgumentException("expected host:port, got " + hostAndPort, nameof(hostAndPort));
            string hostName = hostAndPort.Substring(0, colon);
            IPAddress ip = hostName == "localhost" ? IPAddress.Loopback : IPAddress.Parse(hostName);
            return new GameServerHost(hostName, new IPEndPoint(ip, port), options ?? new GameServerOptions());
        }

        public void Stop()
        {
            if (_stopped)
                return;
            _stopped = true;
            Task.Run(() => _app.StopAsync()).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            Stop();
            Task.Run(() => _app.DisposeAsync().AsTask()).GetAwaiter().GetResult();
        }

        private async Task HandleAsync(HttpContext context)
        {
            var request = context.Request;
            string path = request.Path.Value ?? "/";

            if (HttpMethods.IsPost(request.Method) && path.StartsWith("/api/", StringComparison.Ordinal))
            {
                string body;
                using (var reader = new StreamReader(request.Body, Encoding.UTF8))
                    body = await reader.ReadToEndAsync();
                ApiReply reply;
                try
                {
                    reply = _api.Handle(path.Substring("/api/".Length), request.Headers["x-token"].ToString(), body);
                }
                catch (Exception e)
                {
                    reply = ApiReply.Fail(500, 500, e.Message);
                }
                await Write(context, reply.Status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(reply.ToJson()));
                return;
            }

            if (HttpMethods.IsGet(request.Method) || HttpMethods.IsHead(request.Method))
            {
                // The root answers, so the game's reachability check finds the host up.
                if (path == "/")
                {
                    await Write(context, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("ok"));
                    return;
                }
                if (path == $"/cdn/{Options.Setting}.json")
                {
                    await Write(context, 200, "application/json; charset=utf-8",
                        Encoding.UTF8.GetBytes(Cdn.BuildConfigDocument(Options.ConfigRoot)));
                    return;
                }
                if (Cdn.IsImage(path))
                {
                    await Write(context, 200, "image/png", Cdn.InContainer(Cdn.BlankPng));
                    return;
                }
                if (Cdn.IsVideo(path))
                {
                    await Write(context, 200, "video/mp4", Cdn.InContainer(Cdn.BlankMp4));
                    return;
                }
                if (path.StartsWith("/pay/", StringComparison.Ordinal))
                {
                    await Write(context, 200, "text/html; charset=utf-8",
                        Encoding.UTF8.GetBytes("<html><body><p>Payment is not available.</p></body></html>"));
                    return;
                }
            }

            await Write(context, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found"));
        }

        private static async Task Write(HttpContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength = body.Length;
            if (!HttpMethods.IsHead(context.Request.Method))
                await context.Response.Body.WriteAsync(body);
        }

        private sealed class EmbeddedLifetime : IHostLifetime
        {
            public Task WaitForStartAsync(System.Threading.CancellationToken cancellationToken)
            {
                return Task.CompletedTask;
            }

            public Task StopAsync(System.Threading.CancellationToken cancellationToken)
            {
                return Task.CompletedTask;
            }
        }

        private static X509Certificate2 MakeCertificate(string hostName)
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + hostName, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddIpAddress(IPAddress.Loopback);
            if (IPAddress.TryParse(hostName, out var ip) && !ip.Equals(IPAddress.Loopback))
                names.AddIpAddress(ip);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(
                X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, false));
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(
                new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using var made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
            // Reloaded from PKCS#12 so that the TLS stack gets a key it can use on every platform.
            return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
        }
    }
}

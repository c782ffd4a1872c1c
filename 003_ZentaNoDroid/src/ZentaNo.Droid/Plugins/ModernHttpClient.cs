using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ZentaNo.Interfaces;
using ZentaNo.Services;

namespace ZentaNo.Droid.Plugins
{
    /// <summary>
    /// The app's HTTP handler and client, on the session's cookie container.
    /// </summary>
    /// <remarks>
    /// The one place of the setting PRIRODEX_SERVER (an environment variable such as http://127.0.0.1:5080): when it is
    /// set, every request goes to that server (its scheme, host and port), keeping its own path and query; unset,
    /// requests go to the hosts the code names.
    /// </remarks>
    public class ModernHttpClient : IModernHttpClient
    {
        public const string ServerSetting = "PRIRODEX_SERVER";

        public ModernHttpClient()
        {
            // The app's own web requests (the move-line map asks Google's services with a WebClient) follow the setting too.
            var server = Environment.GetEnvironmentVariable(ServerSetting);
            if (!string.IsNullOrWhiteSpace(server))
            {
#pragma warning disable SYSLIB0014 // WebRequest is what WebClient uses.
                var creator = new ServerRedirectRequestCreator(new Uri(server.Trim(), UriKind.Absolute));
                WebRequest.RegisterPrefix("http://", creator);
                WebRequest.RegisterPrefix("https://", creator);
#pragma warning restore SYSLIB0014
            }
        }

        public HttpMessageHandler GetNativeHandler(CookieContainer cookieContainer)
        {
            var handler = new HttpClientHandler
            {
                CookieContainer = cookieContainer ?? new CookieContainer(),
                UseCookies = true
            };

            var server = Environment.GetEnvironmentVariable(ServerSetting);
            if (string.IsNullOrWhiteSpace(server))
            {
                return handler;
            }

            return new ServerRedirectHandler(new Uri(server.Trim(), UriKind.Absolute), handler);
        }

        /// <param name="timeout">Time-out in seconds.</param>
        public HttpClient GetNativeClient(CookieContainer cookieContainer, double timeout)
        {
            return new HttpClient(new RequestLoggerHandler(GetNativeHandler(cookieContainer)))
            {
                Timeout = TimeSpan.FromSeconds(timeout)
            };
        }

        static Uri Redirect(Uri uri, Uri server) =>
            new UriBuilder(uri) { Scheme = server.Scheme, Host = server.Host, Port = server.Port }.Uri;

        /// <summary>
        /// Makes the web requests of http and https addresses for the given server, with the same path and query.
        /// </summary>
        private class ServerRedirectRequestCreator : IWebRequestCreate
        {
            private readonly Uri _server;

            public ServerRedirectRequestCreator(Uri server)
            {
                _server = server;
            }

#pragma warning disable SYSLIB0014
            public WebRequest Create(Uri uri) => WebRequest.CreateHttp(Redirect(uri, _server));
#pragma warning restore SYSLIB0014
        }

        /// <summary>
        /// Sends each request to the given server instead of the host it names, with the same path and query.
        /// </summary>
        private class ServerRedirectHandler : DelegatingHandler
        {
            private readonly Uri _server;

            public ServerRedirectHandler(Uri server, HttpMessageHandler innerHandler) : base(innerHandler)
            {
                _server = server;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                request.RequestUri = Redirect(request.RequestUri, _server);

                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}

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
                request.RequestUri = new UriBuilder(request.RequestUri)
                {
                    Scheme = _server.Scheme,
                    Host = _server.Host,
                    Port = _server.Port
                }.Uri;

                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}

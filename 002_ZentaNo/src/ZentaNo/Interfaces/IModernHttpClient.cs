/*
 * Produces an HttpMessageHandler or an HttpClient, each built around a CookieContainer the caller
 * supplies. The client form also takes a timeout.
 */
using System.Net;
using System.Net.Http;

namespace ZentaNo.Interfaces
{
    public interface IModernHttpClient
    {
        HttpMessageHandler GetNativeHandler(CookieContainer cookieContainer);

        HttpClient GetNativeClient(CookieContainer cookieContainer, double timeout);
    }
}

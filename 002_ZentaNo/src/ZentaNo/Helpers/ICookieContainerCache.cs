/*
 * Holds one shared CookieContainer through a matching setter and getter pair.
 */
using System.Net;

namespace ZentaNo.Helpers
{
    public interface ICookieContainerCache
    {
        void SetCookieContainer(CookieContainer cookieContainer);

        CookieContainer GetCookieContainer();
    }
}

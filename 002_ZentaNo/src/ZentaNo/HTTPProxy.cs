/*
 * Implements IWebProxy by sending every destination through the single proxy URI given to the
 * constructor. GetProxy ignores its argument and IsBypassed always returns false, so no host skips
 * the proxy; the credentials are only stored so callers can read them back.
 */
using System;
using System.Net;

namespace ZentaNo
{
    public class HTTPProxy : IWebProxy
    {
        private ICredentials iCredentials;
        private Uri webProxyUri;

        public HTTPProxy(Uri proxyUri)
        {
            this.webProxyUri = proxyUri;
        }

        public ICredentials Credentials
        {
            get
            {
                return iCredentials;
            }
            set
            {
                if (iCredentials != value)
                {
                    iCredentials = value;
                }
            }
        }

        public Uri GetProxy(Uri destUri)
        {
            return this.webProxyUri;
        }

        public bool IsBypassed(Uri hostUri)
        {
            return false;
        }
    }
}

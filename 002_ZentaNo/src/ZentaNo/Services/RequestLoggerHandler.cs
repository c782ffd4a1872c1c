/*
 * A DelegatingHandler with no overrides, so each request passes unchanged to its inner handler.
 */
using System.Net.Http;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
    public class RequestLoggerHandler : DelegatingHandler
    {
        public RequestLoggerHandler()
        {
             
        }

        public RequestLoggerHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {

        }
        
    }
}

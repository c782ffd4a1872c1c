/*
 * Logs API calls and cache requests by view name. Every value is a string, including the response
 * time.
 */
namespace ZentaNo.Interfaces
{
    public interface ILoggerService
    {
        void LogApiRequest(string viewName, string parameters, string requestpath, string response, string responseTime);

        void LogCacheRequest(string viewName, string methodName);
    }
}

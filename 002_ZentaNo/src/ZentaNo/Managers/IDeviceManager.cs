/*
 * Device queries by msisdn that return the IMEI and the device and model as strings, plus an
 * update check keyed by an OS string.
 */
using System.Threading.Tasks;
using ZentaNo.Responses;

namespace ZentaNo.Managers
{
    public interface IDeviceManager
    {
        Task<string> GetIMEINumberAsync(string msisdn, string viewName);
        Task<string> GetDeviceAndModelAsync(string msisdn, string viewName);
        Task<OdaVersionResponse> IsUpdateRequiredAsync(string os, string viewName);
    }
}

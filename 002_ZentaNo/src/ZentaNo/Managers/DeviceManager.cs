/*
 * Each method awaits one device service call, hands the response to the inherited
 * CheckServiceResponse, and only then reads a payload field, joins two fields, or returns the
 * whole response.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Services;
using ZentaNo.Responses;
using ZentaNo.Exceptions;

namespace ZentaNo.Managers
{
    public class DeviceManager : BaseManager, IDeviceManager
    {
        protected IDeviceService DeviceService { get; private set; }

        public DeviceManager(IDeviceService deviceService)
        {
            DeviceService = deviceService;
        }

        public async Task<string> GetIMEINumberAsync(string msisdn, string viewName)
        {
            var response = await DeviceService.GetIMEINumberAsync(msisdn, viewName);
            CheckServiceResponse<GetIMEIResponse>(response);
            return response.Payload.IMEI;
        }

        public async Task<string> GetDeviceAndModelAsync(string msisdn, string viewName)
        {
            var response = await DeviceService.GetDeviceAndModelAsync(msisdn, viewName);
            CheckServiceResponse<GetDeviceAndModelResponse>(response);
            // Make "A" and Model "B" give "A B"; a null Make gives " B", since interpolation
            // writes null as empty.
            return $"{response.Payload.DeviceInfo.Make} {response.Payload.DeviceInfo.Model}";
        }

        public async Task<OdaVersionResponse> IsUpdateRequiredAsync(string os, string viewName)
        {
            // The first argument is a fixed literal; only os and viewName come from the caller.
            var response = await DeviceService.OdaVersionAsync("Prirodex mad",os, viewName);
            CheckServiceResponse<OdaVersionResponse>(response);
            return response;
        }

    }
}

/*
 * Client wrappers that post a parameter dictionary to fixed endpoints and return the typed reply
 * from the shared RestService. Each method builds its parameters, has the base helper add version
 * 1, then awaits PostAsync with ConfigureAwait(false), so the continuation does not resume on the
 * caller's context.
 */
using System;
using ZentaNo.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaNo.Services
{
    public class DeviceService : BaseService, IDeviceService
    {
        protected const string GET_IMEI = "https://apps.operator.example/eportal/eCustomer/api/getIMEI";
        protected const string GET_DEVICE_MODEL = "https://apps.operator.example/jaguar/protected/api/getModelDevice";
        protected const string ODA_VERSION = "https://apps.operator.example/jaguar/public/api/odaVersion";

        public DeviceService(IRestService restService) : base(restService)
        {

        }

        public async Task<GetIMEIResponse> GetIMEINumberAsync(string msisdn, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "msisdn", msisdn } };
            AddParamsVersion(parameters, 1);

            // The second argument is true for the IMEI and device-model calls and false for the
            // version check, which uses a public path; viewName is passed through unchanged.
            return await RestService.PostAsync<GetIMEIResponse>(GET_IMEI, true, parameters, null, 0, viewName).ConfigureAwait(false);
        }

        public async Task<GetDeviceAndModelResponse> GetDeviceAndModelAsync(string msisdn, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "msisdn", msisdn } };
            AddParamsVersion(parameters, 1);

            return await RestService.PostAsync<GetDeviceAndModelResponse>(GET_DEVICE_MODEL, true, parameters, null, 0, viewName).ConfigureAwait(false);
        }


        public async Task<OdaVersionResponse> OdaVersionAsync(string appName, string os, string viewName)
        {
            // Sends appName and os instead of msisdn; the trailing comma inside the initializer is
            // legal C# and adds no entry.
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "appName", appName }, { "os", os }, };
            AddParamsVersion(parameters, 1);

            return await RestService.PostAsync<OdaVersionResponse>(ODA_VERSION, false, parameters, null, 0, viewName).ConfigureAwait(false);
        }
    }
}

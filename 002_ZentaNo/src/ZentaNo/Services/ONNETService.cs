/*
 * Opens an ONNET session in two calls over the injected REST service. The check call posts to a
 * fixed URL, then rebuilds the base, protected and public URLs from the secure host it returns.
 * The create call posts the session token to that public URL, so check must run first.
 */
using ZentaNo.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaNo.Services
{
    public class ONNETService : BaseService, IONNETService
    {
        protected string CHECK_ONNET_SESSION = "https://onnet.operator.example/onnet/public/api/checkOnnet";

        protected string CREATE_ONNET_SESSION
        {
            get { return ONNET_PUBLIC_HTTPS + "createOnnetSession"; }
        }

        public ONNETService(IRestService restService) : base(restService)
        {

        }

        public async Task<CheckONNETSessionResponse> CheckONNETSessionAsync(string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            AddParamsVersion(parameters, 1);

            CheckONNETSessionResponse response = await RestService.PostAsync<CheckONNETSessionResponse>(CHECK_ONNET_SESSION, false, parameters, null, 0, viewName).ConfigureAwait(false);

            // If the response or its Payload is null, this line throws before any URL changes.
            ONNET_BASE_HTTPS_URL = "https://" + response.Payload.SecureHost;
            ONNET_PROTECTED_HTTPS = ONNET_BASE_HTTPS_URL + "/onnet/protected/api/";
            ONNET_PUBLIC_HTTPS = ONNET_BASE_HTTPS_URL + "/onnet/public/api/";

            return response;
        }

        public async Task<CreateONNETSessionResponse> CreateONNETSessionAsync(string sessionToken, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object> {
                { "sid", sessionToken },
            };

            AddParamsVersion(parameters, 1);

            return  await RestService.PostAsync<CreateONNETSessionResponse>(CREATE_ONNET_SESSION, false, parameters, null, 0, viewName).ConfigureAwait(false);
        }
    }
}

/*
 * Reads and changes the security setting of a subscriber number through the onnet API. The
 * endpoint URLs are field initializers built from the base URL members. Because a field
 * initializer can read only static members, these URLs snapshot the shared bases when the service
 * is constructed, so a host change made later by ONNETService is not seen by an existing instance.
 * The two setters call ShouldUsePublicEndpoint on every call and pick either the public path with
 * false or the protected path with true as the second PostAsync argument.
 */
using ZentaNo.Responses;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaNo.Services
{
    public class MSISDNService : BaseService, IMSISDNService
    {
        protected string GET_MSISDN_SECURITY_LEVEL_PUBLIC = ONNET_PUBLIC_HTTPS + "getMsisdnSecurityLevel";
        protected string SET_MSISDN_SECURE_PUBLIC = ONNET_PUBLIC_HTTPS + "setMsisdnSecure";
        protected string SET_MSISDN_SECURE_PROTECTED = ONNET_PROTECTED_HTTPS + "setMsisdnSecure";

        protected string SET_MSISDN_UNSECURE_PUBLIC = ONNET_PUBLIC_HTTPS + "setMsisdnNonSecure";
        protected string SET_MSISDN_UNSECURE_PROTECTED = ONNET_PROTECTED_HTTPS + "setMsisdnNonSecure";

        public MSISDNService(IRestService restService) : base(restService)
        {

        }

        public async Task<MSISDNSecurityLevelResponse> GetMSISDNSecurityLevelAsync(string msisdn, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "msisdn", msisdn } };
            AddParamsVersion(parameters, 1);

            // Unlike the setters, this read has no protected alternative and never calls
            // ShouldUsePublicEndpoint.
            return await RestService.PostAsync<MSISDNSecurityLevelResponse>(GET_MSISDN_SECURITY_LEVEL_PUBLIC, false, parameters, null, 0, viewName).ConfigureAwait(false);
        }

        public async Task<MSISDNSecurityLevelResponse> SetMSISDNProtectedAsync(string msisdn, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "msisdn", msisdn } };
            AddParamsVersion(parameters, 1);

            // Both branches send the same parameters; only the URL and the flag change. A public
            // choice posts to setMsisdnSecure under the public base with false; otherwise it posts
            // under the protected base with true.
            if (ShouldUsePublicEndpoint())
            {
                return await RestService.PostAsync<MSISDNSecurityLevelResponse>(SET_MSISDN_SECURE_PUBLIC, false, parameters, null, 0, viewName).ConfigureAwait(false);
            }
            else
            {
                return await RestService.PostAsync<MSISDNSecurityLevelResponse>(SET_MSISDN_SECURE_PROTECTED, true, parameters, null, 0, viewName).ConfigureAwait(false);
            }

        }

        /// <summary>
        /// Mirrors SetMSISDNProtectedAsync but uses the setMsisdnNonSecure endpoints, and returns
        /// the same reply type.
        /// </summary>
        public async Task<MSISDNSecurityLevelResponse> SetMSISDNUnprotectedAsync(string msisdn, string viewName)
        {

            Dictionary<string, object> parameters = new Dictionary<string, object> { { "msisdn", msisdn } };
            AddParamsVersion(parameters, 1);

            if (ShouldUsePublicEndpoint())
            {
                return await RestService.PostAsync<MSISDNSecurityLevelResponse>(SET_MSISDN_UNSECURE_PUBLIC, false, parameters, null, 0, viewName).ConfigureAwait(false);
            }
            else
            {
                return await RestService.PostAsync<MSISDNSecurityLevelResponse>(SET_MSISDN_UNSECURE_PROTECTED, true, parameters, null, 0, viewName).ConfigureAwait(false);
            }
        }
    }
}

/*
 * Wraps two services behind one manager: ONNET session calls and MSISDN security-level calls.
 * Every method awaits its service, passes the response to the inherited CheckServiceResponse, then
 * copies payload fields into a model or returns one field. CheckAndCreateONNETSessionAsync chains
 * the two session methods. It feeds the token from the check into the create call and stores the
 * returned MSISDN on the same ONNETSession object.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Services;
using ZentaNo.Responses;
using ZentaNo.Models;
using ZentaNo.Exceptions;

namespace ZentaNo.Managers
{
    public class SecurityManager : BaseManager, ISecurityManager
    {
        protected IONNETService ONNETSessionService { get; private set; }
        protected IMSISDNService MSISDNService { get; private set; }

        public SecurityManager(IONNETService onnetSessionService, IMSISDNService msisdnService)
        {
            ONNETSessionService = onnetSessionService;
            MSISDNService = msisdnService;
        }

        public async Task<ONNETSession> CheckONNETSessionAsync(string viewName)
        {
            var response = await ONNETSessionService.CheckONNETSessionAsync(viewName);
            CheckServiceResponse<CheckONNETSessionResponse>(response);
            // Copies three payload fields; MSISDN stays unset here and is filled only by
            // CheckAndCreateONNETSessionAsync.
            return new ONNETSession()
            {
                FriendlySecurityLevel = response.Payload.FriendlySecurityLevel,
                SecurityLevel = response.Payload.SecurityLevel,
                SessionToken = response.Payload.SessionToken,
            };
        }

        public async Task<string> CreateONNETSessionAsync(string sessionToken, string viewName)
        {
            var response = await ONNETSessionService.CreateONNETSessionAsync(sessionToken, viewName);
            CheckServiceResponse<CreateONNETSessionResponse>(response);
            return response.Payload.MSISDN;
        }

        public async Task<ONNETSession> CheckAndCreateONNETSessionAsync(string viewName)
        {
            // The check must run first because its SessionToken is the input to the create call.
            var checkResponse = await CheckONNETSessionAsync(viewName);
            // Sets MSISDN on the object from the check rather than building a new one, so the
            // caller gets the level, the token and the MSISDN together.
            checkResponse.MSISDN = await CreateONNETSessionAsync(checkResponse.SessionToken, viewName);
            return checkResponse;
        }

        public async Task<MSISDNSecurityLevel> GetMSISDNSecurityLevelAsync(string msisdn, string viewName)
        {
            var response = await MSISDNService.GetMSISDNSecurityLevelAsync(msisdn, viewName);
            CheckServiceResponse<MSISDNSecurityLevelResponse>(response);
            // The get, protect and unprotect calls all map the same MSISDNSecurityLevelResponse
            // shape onto this model, copying the two level fields.
            return new MSISDNSecurityLevel()
            {
                FriendlySecurityLevel = response.Payload.FriendlySecurityLevel,
                SecurityLevel = response.Payload.SecurityLevel,
            };
        }

        public async Task<MSISDNSecurityLevel> SetMSISDNProtectedAsync(string msisdn, string viewName)
        {
            // Returns the level reported in the service's response after the change, not a value
            // computed here.
            var response = await MSISDNService.SetMSISDNProtectedAsync(msisdn, viewName);
            CheckServiceResponse<MSISDNSecurityLevelResponse>(response);
            return new MSISDNSecurityLevel()
            {
                FriendlySecurityLevel = response.Payload.FriendlySecurityLevel,
                SecurityLevel = response.Payload.SecurityLevel,
            };
        }

        public async Task<MSISDNSecurityLevel> SetMSISDNUnprotectedAsync(string msisdn, string viewName)
        {
            var response = await MSISDNService.SetMSISDNUnprotectedAsync(msisdn, viewName);
            CheckServiceResponse<MSISDNSecurityLevelResponse>(response);
            return new MSISDNSecurityLevel()
            {
                FriendlySecurityLevel = response.Payload.FriendlySecurityLevel,
                SecurityLevel = response.Payload.SecurityLevel,
            };
        }
    }
}

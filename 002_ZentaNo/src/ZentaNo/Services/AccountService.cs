/*
 * Turns a LinkAccountRequest into a key/value dictionary and posts it to one fixed link-account
 * endpoint through the injected IRestService, returning the parsed LinkAccountResponse. Four keys
 * are always sent, and seven optional keys are sent only when their value is non-empty.
 */
using ZentaNo.Requests;
using ZentaNo.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaNo.Services
{
    public class AccountService : BaseService, IAccountService
    {
        protected const string POST_LINK_ACCOUNT_FIXEDLINE = "https://apps.operator.example/eportal/eCustomer/api/linkAccount";

        public AccountService(IRestService restService) : base(restService)
        {

        }

        public async Task<LinkAccountResponse> PostLinkAccountAsync(LinkAccountRequest request, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // These four keys are added even when their values are null. A null request throws
            // NullReferenceException here, before any call is made.
            parameters.Add("associationType", request.AssociationType);
            parameters.Add("username", request.Username);
            parameters.Add("associationIdType", request.AssociationIdType);
            parameters.Add("associationId", request.AssociationId);

            // Null and empty strings are skipped alike, so each optional key is either absent or
            // carries text, never an empty value.
            if(!string.IsNullOrEmpty(request.Dn))
            {
                parameters.Add("dn", request.Dn);
            }
            if (!string.IsNullOrEmpty(request.BAN))
            {
                parameters.Add("ban", request.BAN);
            }
            if (!string.IsNullOrEmpty(request.BusinessRegNumber))
            {
                parameters.Add("businessRegNumber", request.BusinessRegNumber);
            }
            if (!string.IsNullOrEmpty(request.OTP))
            {
                parameters.Add("otp", request.OTP);
            }
            if (!string.IsNullOrEmpty(request.MSISDN))
            {
                parameters.Add("msisdn", request.MSISDN);
            }
            if (!string.IsNullOrEmpty(request.PrirodexAccountNumber))
            {
                parameters.Add("prirodexAccountNumber", request.PrirodexAccountNumber);
            }
            if (!string.IsNullOrEmpty(request.FriendlyName))
            {
                parameters.Add("friendlyName", request.FriendlyName);
            }

            AddParamsVersion(parameters, 1);

            // There is no try/catch, so network or parsing failures reach the caller;
            // ConfigureAwait(false) lets the continuation run off the caller's synchronization
            // context.
            return await RestService.PostAsync<LinkAccountResponse>(POST_LINK_ACCOUNT_FIXEDLINE, true, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }
    }
}

/*
 * Wraps four POST endpoints for menu items and multi-SIM grouping, each built the same way: a
 * dictionary holding the msisdn, or three keys for the primary-SIM change, then the version-1
 * marker, then one RestService.PostAsync call whose typed response is returned unchanged. The
 * three multi-SIM calls use absolute URL constants and pass true as the second PostAsync argument.
 * The menu call passes false and uses a URL assembled when the instance is created. No method
 * catches exceptions, so failures from the REST layer reach the caller.
 */
using ZentaNo.Requests;
using ZentaNo.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaNo.Services
{
    public class CommandCentreService : BaseService, ICommandCentreService
    {

        protected const string GET_MULTI_SIM_PRIMARY_OPTIONS = "https://apps.operator.example/eportal/eCustomer/api/getMultiSimPrimaryOptions";
        protected const string GET_MULTI_SIM_GROUP_INFO = "https://apps.operator.example/eportal/eCustomer/api/getMultiSimGroupInfo";
        protected const string SET_MULTI_SIM_PRiMARY = "https://apps.operator.example/eportal/eCustomer/api/setMultisimPrimary";
        /// <summary>
        /// Unlike the constants above, this is an instance field: ONNET_PUBLIC_HTTPS with
        /// "getMenuItems" appended, computed for each instance when it is created.
        /// </summary>
        protected string GET_MENU_ITEMS = ONNET_PUBLIC_HTTPS + "getMenuItems";



        public CommandCentreService(IRestService restService) : base(restService)
        {

        }

        /// <summary>
        /// Only msisdn and the version marker are sent, and the typed result is passed back as
        /// received.
        /// </summary>
        public async Task<CommandCentreMenuItemsResponse> GetCommandCentreMenuItemsAsync(string msisdn, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("msisdn", msisdn);
            AddParamsVersion(parameters, 1);

            var result =
                await
                    RestService.PostAsync<CommandCentreMenuItemsResponse>(GET_MENU_ITEMS, false, parameters, null, 0,
                        viewName, "").ConfigureAwait(false);

            return result;
        }


        public async Task<GetMultiSimPrimaryOptionsResponse> GetMultiSimPrimaryOptionsAsync(string msisdn, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("msisdn", msisdn);
            AddParamsVersion(parameters, 1);

            var result =
                await
                    RestService.PostAsync<GetMultiSimPrimaryOptionsResponse>(GET_MULTI_SIM_PRIMARY_OPTIONS, true, parameters, null, 0,
                        viewName, "").ConfigureAwait(false);

            return result;
        }


        public async Task<GetMultiSimGroupInfoResponse> GetMultiSimGroupInfoAsync(string msisdn, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("msisdn", msisdn);
            AddParamsVersion(parameters, 1);

            var result =
                await
                    RestService.PostAsync<GetMultiSimGroupInfoResponse>(GET_MULTI_SIM_GROUP_INFO, true, parameters, null, 0,
                        viewName, "").ConfigureAwait(false);

            return result;
        }


        public async Task<BaseResponseEmptyPayload> SetMultiSimPrimaryAsync(string msisdn, string primarySim, string crmCustomerId, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The msisdn argument goes under the key "multisim", not "msisdn" as in the other
            // three methods; primarySim and crmCustomerId pass through unchanged.
            parameters.Add("multisim", msisdn);
            parameters.Add("primarysim", primarySim);
            parameters.Add("crmCustomerId", crmCustomerId);
            AddParamsVersion(parameters, 1);

            var result =
                await
                    RestService.PostAsync<BaseResponseEmptyPayload>(SET_MULTI_SIM_PRiMARY, true, parameters, null, 0,
                        viewName, "").ConfigureAwait(false);

            return result;
        }
    }
}

/*
 * Groups nine customer-side REST calls: interaction history, associated services and accounts,
 * orders, friendly-name updates, case and ticket creation, PUK lookup and CRM contact details.
 * Most methods copy their arguments into a fresh string-keyed dictionary, add a version marker
 * with AddParamsVersion, and make one RestService.PostAsync call whose typed result is returned
 * directly. Every call passes true as the second PostAsync argument except the public branch of
 * the order lookup. None catches exceptions, so REST failures and null-request dereferences reach
 * the caller.
 */
using ZentaNo.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZentaNo.Requests;

namespace ZentaNo.Services
{
    public class CustomerService : BaseService, ICustomerService
    {
        /// <summary>
        /// The endpoint URLs are public constants, readable from outside the class. The two
        /// getCustomerOrders URLs differ only in their middle path segment and are chosen at run
        /// time in GetCustomerOrdersPublicAsync.
        /// </summary>
        public const string GET_CUSTOMER_INTERACTION_DETAIL = "https://apps.operator.example/eportal/eCustomer/api/getCustomerInteractionsDetail";
        public const string GET_CUSTOMER_ASSOCIATED_SERVICES = "https://apps.operator.example/eportal/eCustomer/api/getCustomerAssociatedServices";
        public const string GET_CUSTOMER_ASSOCIATED_ACCOUNTS = "https://apps.operator.example/eportal/eCustomer/api/getAssociatedCustomerAccounts";
        public const string GET_CUSTOMER_ORDER_DETAILS_PUBLIC = "https://apps.operator.example/eportal/Public/api/getCustomerOrders";
        public const string GET_CUSTOMER_ORDER_DETAILS_PROTECTED = "https://apps.operator.example/eportal/eFulfilment/api/getCustomerOrders";
        public const string UPDATE_ACCOUNT_SERVICE_FRIENDLY_NAME = "https://apps.operator.example/eportal/eCustomer/api/updateFriendlyName";
        public const string CREATE_CASE = "https://apps.operator.example/eportal/eCustomer/api/createCase";
        public const string CREATE_TICKET = "https://apps.operator.example/eportal/eCustomer/api/createTicket";
        public const string GET_PUK = "https://apps.operator.example/eportal/eCustomer/api/getPuk";
        public const string GET_CRM_CONTACT_DETAILS = "https://apps.operator.example/eportal/eCustomer/api/getCRMContactDetails";

        public CustomerService(IRestService restService) : base(restService)
        {

        }

        public async Task<GetCustomerInteractionsDetailResponse> GetCustomerInteractionsAsync(string CustomerID, DateTime startDate, DateTime endDate, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("contactID", CustomerID);
            // Both dates become a two-digit day, a two-digit month and a four-digit year joined by
            // dashes; the time of day is dropped.
            parameters.Add("startDate", startDate.ToString("dd-MM-yyyy"));
            parameters.Add("endDate", endDate.ToString("dd-MM-yyyy"));
            // Paging is fixed: every call asks for startingIndex 0 with pageSize 100, and no
            // argument can change either value.
            parameters.Add("pageSize", 100);
            parameters.Add("startingIndex", 0);
            AddParamsVersion(parameters, 1);
            return await RestService.PostAsync<GetCustomerInteractionsDetailResponse>(GET_CUSTOMER_INTERACTION_DETAIL, true, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetCustomerAssociatedServicesResponse> GetCustomerAssociatedServicesAsync(string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // This is the only method in this class that passes version 4 to AddParamsVersion; no
            // other keys are added.
            AddParamsVersion(parameters, 4);
            return await RestService.PostAsync<GetCustomerAssociatedServicesResponse>(GET_CUSTOMER_ASSOCIATED_SERVICES, true, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetCustomerAssociatedAccountResponse> GetCustomerAssociatedAccountsAsync(string viewName)
        {
            // Passes null for the parameters, so this method supplies no fields of its own.
            return await RestService.PostAsync<GetCustomerAssociatedAccountResponse>(GET_CUSTOMER_ASSOCIATED_ACCOUNTS, true, null, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetCustomerOrdersDetailResponse> GetCustomerOrdersPublicAsync(string idNumber, string reportType, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("idNumber", idNumber);
            parameters.Add("reportType", reportType);
            AddParamsVersion(parameters, 1);

            // The endpoint is chosen per call by ShouldUsePublicEndpoint. When it returns true,
            // the request goes to the Public URL with false as the second argument; otherwise it
            // goes to the eFulfilment URL with true. The same parameters are sent either way.
            if (ShouldUsePublicEndpoint())
            {
                return await RestService.PostAsync<GetCustomerOrdersDetailResponse>(GET_CUSTOMER_ORDER_DETAILS_PUBLIC, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
            }

            return await RestService.PostAsync<GetCustomerOrdersDetailResponse>(GET_CUSTOMER_ORDER_DETAILS_PROTECTED, true, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<UpdateAccountServiceFriendlyNameResponse> UpdateAccountServiceFriendlyNameAsync(string type, string banOrServiceNumber, string friendlyName, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // All three keys are sent even when null or empty; nothing is filtered, unlike the
            // optional fields in account linking.
            parameters.Add("type", type);
            parameters.Add("banOrServiceNumber", banOrServiceNumber);
            parameters.Add("friendlyName", friendlyName);
            AddParamsVersion(parameters, 1);

            return await RestService.PostAsync<UpdateAccountServiceFriendlyNameResponse>(UPDATE_ACCOUNT_SERVICE_FRIENDLY_NAME, true, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<CreateCaseResponse> CreateCaseAsync(CreateCaseRequest request, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // All eight case fields are copied unconditionally, so null properties become null
            // values under their keys.
            parameters.Add("contactid", request.ContactId);
            parameters.Add("casetypelevel1referenceid", request.CaseTypeLevel1RefId);
            parameters.Add("casetypelevel2referenceid", request.CaseTypeLevel2RefId);
            parameters.Add("casetypelevel3referenceid", request.CaseTypeLevel3RefId);
            parameters.Add("status", request.Status);
            parameters.Add("source", request.Source);
            parameters.Add("lognote", request.LogNote);
            parameters.Add("casetitle", request.CaseTitle);

            AddParamsVersion(parameters, 1);

            return await RestService.PostAsync<CreateCaseResponse>(CREATE_CASE, true, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<CreateTicketResponse> CreateTicketAsync(CreateTicketRequest request, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Twenty ticket fields are copied straight from the request's lower-case properties
            // into keys of the same spelling, each one unconditionally.
            parameters.Add("tickettype", request.tickettype);
            parameters.Add("ticketsubtype", request.ticketsubtype);
            parameters.Add("targetsystem", request.targetsystem);
            parameters.Add("priority", request.priority);
            parameters.Add("urgency", request.urgency);
            parameters.Add("severity", request.severity);
            parameters.Add("escalationindicator", request.escalationindicator);
            parameters.Add("isdirectroutingrequired", request.isdirectroutingrequired);
            parameters.Add("bulkfaultindicator", request.bulkfaultindicator);
            parameters.Add("ticketstatus", request.ticketstatus);
            parameters.Add("affectedentityalias", request.affectedentityalias);
            parameters.Add("affectedentityid", request.affectedentityid);
            parameters.Add("affectedentitytype", request.affectedentitytype);
            parameters.Add("description", request.description);
            parameters.Add("symptom", request.symptom);
            parameters.Add("probablerootcause", request.probablerootcause);
            parameters.Add("mobile", request.mobile);
            parameters.Add("contacttype", request.contacttype);
            parameters.Add("emailaddress", request.emailaddress);
            parameters.Add("sender", request.sender);

            return await RestService.PostAsync<CreateTicketResponse>(CREATE_TICKET, true, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetPukResponse> GetPukAsync(string msisdn, string password, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("msisdn", msisdn);
            parameters.Add("password", password);
            AddParamsVersion(parameters, 1);
            return await RestService.PostAsync<GetPukResponse>(GET_PUK, true, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetCRMContactDetailsResponse> GetCRMContactDetailsAsync(string crmContactId, int startIndex, int pageSize, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // startIndex and pageSize are forwarded as the caller's integers, unlike the fixed
            // values in GetCustomerInteractionsAsync.
            parameters.Add("crmContactId", crmContactId);
            parameters.Add("startIndex", startIndex);
            parameters.Add("pageSize", pageSize);
            AddParamsVersion(parameters, 1);
            return await RestService.PostAsync<GetCRMContactDetailsResponse>(GET_CRM_CONTACT_DETAILS, true, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }
    }
}

/*
 * Billing, balance, invoice and CRM contact operations, all asynchronous. Each takes a viewName
 * string, except the three members that get, set or invalidate a MyBillItemViewModel. Some return
 * response types from ZentaNo.Responses, and others return models or view models.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.ViewModels;

namespace ZentaNo.Managers
{
    public interface IBillingManager
    {
        /// <summary>
        /// This account-wide form returns a list of detail responses. The next member returns a
        /// single response for one serviceId over the same kind of DateTime range.
        /// </summary>
        Task<List<GetBillingUsageHistoryDetailResponse>> GetBillingUsageHistoryDetailsForAccountAsync(string accountId, DateTime startDate, DateTime endDate, string viewName);
        Task<GetBillingUsageHistoryDetailResponse> GetBillingUsageHistoryDetailAsync(string serviceId, DateTime startDate, DateTime endDate, string viewName);
        /// <summary>
        /// summaryType is a bare int and billMonth is a DateTime. Both an account number and an
        /// msisdn are passed.
        /// </summary>
        Task<List<BillingUsageSummaryItemModel>> GetBillingUsageHistorySummaryAsync(int summaryType, DateTime billMonth, string accountNumber, string msisdn, string viewName);
        /// <summary>
        /// callerName is marked CallerMemberName, so when it is omitted C# fills it with the
        /// calling member's name. GetCRMContactDetailsAsync follows the same pattern.
        /// </summary>
        Task<UsageHistoryTypeViewModel> GetBillingUsageHistoryDetailMonthlyAsync(string serviceId, DateTime startDate, DateTime endDate, string viewName, [CallerMemberName] string callerName = "");
        Task<GetAccountOutstandingBalanceResponse> GetAccountOutstandingBalanceAsync(string serviceId, string source, string viewName);
        /// <summary>
        /// Unlike the DateTime ranges above, the dates and periods here are strings, so their
        /// format is up to the caller. GetCurrentBillMonthlySummaryAsync takes the same five
        /// strings.
        /// </summary>
        Task<GetAccountFinancialSummaryResponse> GetAccountFinancialSummaryAsync(string accountNumber,
            string startDate,
           string endDate,
           string startPeriod,
           string endPeriod, 
            string viewName);
        Task<CurrentBillHistory> GetCurrentBillMonthlySummaryAsync(string accountNumber,
            string startDate,
           string endDate,
           string startPeriod,
           string endPeriod,
            string viewName);

        /// <summary>
        /// SendInvoiceOTPAsync takes the email and document id, while SendInvoicePDFAsync takes
        /// only the OTP and the view name. Both return a bool.
        /// </summary>
        Task<bool> SendInvoiceOTPAsync(string email, string docId, string viewName);
        Task<bool> SendInvoicePDFAsync(string otp, string viewName);

        Task<MyBillingAccountResult> GetCustomerBillsAsync(string viewName);
        /// <summary>
        /// MyBillItemViewModel is handled by a get, set and invalidate trio, none of which takes a
        /// viewName.
        /// </summary>
        Task<MyBillItemViewModel> GetMyBillItemModelAsync();
        Task SetMyBillItemModelAsync(MyBillItemViewModel myBillItemModel);
        Task InvalidateMyBillItemAsync();

        /// <summary>
        /// Looks up a street address by CRM contact id, with startIndex and pageSize paging, and
        /// returns it as a string.
        /// </summary>
        Task<string> GetStreetAddressAsync(string crmContactId, int startIndex, int pageSize, string viewName);

        /// <summary>
        /// Returns the nested GetBalancePayload type rather than the whole response.
        /// </summary>
        Task<GetBalanceResponse.GetBalancePayload> GetBalanceAsync(string msisdn, string viewName);

        /// <summary>
        /// Gets the details of the CRM contact.
        /// </summary>
        /// <returns>The CRM contact details.</returns>
        /// <param name="crmContactId">CRM contact identifier.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="viewName">View name.</param>
        Task<GetCRMContactDetailsResponse> GetCRMContactDetailsAsync(string crmContactId, int startIndex, int pageSize, string viewName, [CallerMemberName] string callerName = "");

        /// <summary>
        /// Gets the profile title for the CRM Contact id.
        /// </summary>
        /// <returns>The profile title.</returns>
        /// <param name="crmContactId">CRM contact identifier.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="viewName">View name.</param>
        Task<string> GetProfileTitleAsync(string crmContactId, int startIndex, int pageSize, string viewName);

        /// <summary>
        /// Takes the same serviceId, source and viewName trio as GetAccountOutstandingBalanceAsync.
        /// </summary>
        Task<GetCustomerBillingAccountInformationResponse> GetCustomerBillingAccountInformationAsync(string serviceId, string source, string viewName);

        /// <summary>
        /// Returns an invoice list keyed by baID, made of nested Invoice items.
        /// </summary>
        Task<List<GetInvoiceResponse.Invoice>> GetInvoicesAsync(string baID, string viewName);
    }
}

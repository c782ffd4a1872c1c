/*
 * Declares billing lookups for customer accounts, usage history, outstanding balance, financial
 * summary, invoices, balance and billing account information, plus a two-step invoice delivery by
 * one-time code.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface IBillingService
	{
		Task<GetCustomerAssociatedAccountResponse> GetCustomerAccountsAsync (string viewName);
		Task<GetBillingUsageHistoryDetailResponse> GetBillingUsageHistoryDetailAsync(string serviceId, DateTime startDate, DateTime endDate, string viewName);
		Task<GetBillingUsageHistorySummaryResponse> GetBillingUsageHistorySummaryAsync(int summaryType, DateTime billMonth, string accountNumber, string msisdn, string viewName);
		Task<GetAccountOutstandingBalanceResponse> GetAccountOutstandingBalanceAsync(string banOrCrmFaId, string source, string viewName);
		/// <summary>
		/// Dates and periods are strings here, while the usage history calls take DateTime, so
		/// callers format them before this call.
		/// </summary>
		Task<GetAccountFinancialSummaryResponse>GetAccountFinancialSummaryAsync(string accountNumber, string startDate, string endDate, string startPeriod, string endPeriod, string viewName);
		Task<GetInvoiceResponse>GetInvoicesAsync(string baID, string viewName);
		Task<SendInvoiceOTPResponse> SendInvoiceOTPAsync(string email, string docId, string viewName);
		/// <summary>
		/// Takes only the otp, so the email and docId given to SendInvoiceOTPAsync are not sent
		/// again; both steps return SendInvoiceOTPResponse.
		/// </summary>
		Task<SendInvoiceOTPResponse> SendInvoicePDFAsync(string otp, string viewName);
		Task<GetBalanceResponse>GetBalanceAsync(string msisdn, string viewName);
		Task<GetCustomerBillingAccountInformationResponse>GetCustomerBillingAccountInformationAsync(string crmCustomerId, string source, string viewName);
	}
}

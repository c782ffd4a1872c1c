/*
 * Wraps a set of billing and customer-account web endpoints. Each async method builds a dictionary
 * of named request parameters, lets the inherited AddParamsVersion add to it, and posts it through
 * the injected RestService, returning the reply as the method's response type. The methods share
 * no state beyond the endpoint strings, so they can be called in any order, and each passes its
 * viewName through to the post. GetBalanceAsync alone chooses between two URLs at call time, by
 * asking ShouldUsePublicEndpoint. Every await uses ConfigureAwait(false), so the continuation does
 * not return to the caller's synchronisation context.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ZentaNo.Services;
using ZentaNo.Interfaces;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public class BillingService : BaseService, IBillingService
	{
		public const string GET_CUSTOMER_ACCOUNTS = "https://apps.operator.example/eportal/eCustomer/api/getAssociatedCustomerAccounts";
		public const string GET_BILLING_HISTORY = "https://apps.operator.example/eportal/eBilling/api/getBillingUsageHistoryDetail";
		public const string GET_BILLING_HISTORY_SUMMARY = "https://apps.operator.example/eportal/eBilling/api/getBillingUsageHistorySummary";
		public const string GET_INVOICES = "https://apps.operator.example/eportal/eBilling/api/getInvoices";
		public const string SEND_INVOICE_OTP = "https://apps.operator.example/eportal/eBilling/api/sendInvoiceOTP";
		public const string SEND_INVOICE_PDF = "https://apps.operator.example/eportal/eBilling/api/sendInvoicePDF";
		public const string GET_ACCOUNT_OUTSTANDING_BALANCE = "https://apps.operator.example/eportal/eCustomer/api/getAccountOutstandingBalance";
		public const string GET_ACCOUNT_FINANCIAL_SUMMARY = "https://apps.operator.example/eportal/eBilling/api/getAccountFinancialSummary";
		public const string GET_CUSTOMER_BILLING_INFORMATION = "https://apps.operator.example/eportal/eCustomer/api/getCustomerBillingAccountInformation";

		/// <summary>
		/// These two are instance fields rather than constants because they are built by joining
		/// the inherited base strings with the "getBalance" path, once for each instance.
		/// </summary>
		public string GET_BALANCE_PUBLIC = ONNET_PUBLIC_HTTPS + "getBalance";
		public string GET_BALANCE_PROTECTED = ONNET_PROTECTED_HTTPS + "getBalance";

		public BillingService (IRestService restService)
			: base(restService)
		{
		}

		public async Task<GetCustomerAssociatedAccountResponse> GetCustomerAccountsAsync(string viewName)
		{
			// This call passes no parameter dictionary, so AddParamsVersion is never applied to
			// it.
			return await RestService.PostAsync<GetCustomerAssociatedAccountResponse>(GET_CUSTOMER_ACCOUNTS, true, viewName: viewName).ConfigureAwait(false);
		}

		public async Task<GetBillingUsageHistoryDetailResponse> GetBillingUsageHistoryDetailAsync(string serviceId, DateTime startDate, DateTime endDate, string viewName)
		{
			var parameters = new Dictionary<string, object>();

			parameters.Add("serviceid", serviceId);
			// The trailing K writes the offset from DateTime.Kind: nothing for Unspecified, "Z"
			// for Utc and "+hh:mm" for Local. Callers therefore control whether the server sees a
			// zone.
			parameters.Add("startdate", startDate.ToString("yyyy-MM-ddTHH:mm:ssK"));
			parameters.Add("enddate", endDate.ToString("yyyy-MM-ddTHH:mm:ssK"));

			AddParamsVersion(parameters);

			return await RestService.PostAsync<GetBillingUsageHistoryDetailResponse>(GET_BILLING_HISTORY, true, parameters, viewName: viewName).ConfigureAwait(false);
		}

		public async Task<GetBillingUsageHistorySummaryResponse> GetBillingUsageHistorySummaryAsync(int summaryType, DateTime billMonth, string accountNumber, string msisdn, string viewName)
		{
			var parameters = new Dictionary<string, object>();

			parameters.Add("summaryType", summaryType);

			// set it to the 1st of the month
			billMonth = billMonth.AddDays(-billMonth.Day + 1);

			// The month abbreviation comes from the current culture and is upper-cased, so day 1
			// of January is sent as "01/JAN/" followed by the four-digit year.
			parameters.Add("billMonth", billMonth.ToString("dd/MMM/yyyy").ToUpper());
			parameters.Add("accountNumber", accountNumber);

			// A null or empty msisdn leaves the key out entirely rather than sending a blank
			// value.
			if (! string.IsNullOrEmpty(msisdn))
				parameters.Add("msisdn", msisdn);

			// Only this request passes 2 to AddParamsVersion; every other call in the class uses
			// the overload without a number.
			AddParamsVersion(parameters, 2);

			return await RestService.PostAsync<GetBillingUsageHistorySummaryResponse>(GET_BILLING_HISTORY_SUMMARY, true, parameters, viewName: viewName).ConfigureAwait(false);
		}

		public async Task<GetAccountOutstandingBalanceResponse> GetAccountOutstandingBalanceAsync(string banOrCrmFaId, string source, string viewName)
		{
			var parameters = new Dictionary<string, object>();

			parameters.Add("banOrCrmFaId", banOrCrmFaId);
			parameters.Add("source", source);

			AddParamsVersion(parameters);

			return await RestService.PostAsync<GetAccountOutstandingBalanceResponse>(GET_ACCOUNT_OUTSTANDING_BALANCE, true, parameters, viewName: viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// All four date and period values are forwarded exactly as the caller supplies them, so
		/// the caller must already have them in the server's expected format.
		/// </summary>
		public async Task<GetAccountFinancialSummaryResponse> GetAccountFinancialSummaryAsync(string accountNumber, string startDate, string endDate, string startPeriod, string endPeriod, string viewName)
		{
			var parameters = new Dictionary<string, object>();

			parameters.Add("accountNumber", accountNumber);
			parameters.Add("startDate", startDate);
			parameters.Add("endDate", endDate);
			parameters.Add("startPeriod", startPeriod);
			parameters.Add("endPeriod", endPeriod);

			AddParamsVersion(parameters);

			return await RestService.PostAsync<GetAccountFinancialSummaryResponse>(GET_ACCOUNT_FINANCIAL_SUMMARY, true, parameters, viewName: viewName).ConfigureAwait(false);
		}

		public async Task<GetInvoiceResponse> GetInvoicesAsync(string baID, string viewName)
		{
			var parameters = new Dictionary<string, object>();

			parameters.Add("baID", baID);
			// The window runs from six months before today's local date up to today. AddMonths
			// clamps to the end of the month, so August 31 becomes the last day of February.
			parameters.Add("fromdate", DateTime.Today.AddMonths(-6).ToString("yyyy-MM-dd"));
			parameters.Add("todate", DateTime.Today.ToString("yyyy-MM-dd"));

			AddParamsVersion(parameters);

			return await RestService.PostAsync<GetInvoiceResponse>(GET_INVOICES, true, parameters, viewName: viewName).ConfigureAwait(false);
		}

		public async Task<SendInvoiceOTPResponse> SendInvoiceOTPAsync (string email, string docId, string viewName)
		{
			var parameters = new Dictionary<string, object>();

			parameters.Add("emailAddress", email);
			parameters.Add("docID", docId);

			AddParamsVersion(parameters);

			return await RestService.PostAsync<SendInvoiceOTPResponse>(SEND_INVOICE_OTP, true, parameters, viewName: viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Only the otp is sent here, with no docId or email, and the reply is read as
		/// SendInvoiceOTPResponse, the same type SendInvoiceOTPAsync returns.
		/// </summary>
		public async Task<SendInvoiceOTPResponse> SendInvoicePDFAsync (string otp, string viewName)
		{
			var parameters = new Dictionary<string, object>();

			parameters.Add("otp", otp);

			AddParamsVersion(parameters);

			return await RestService.PostAsync<SendInvoiceOTPResponse>(SEND_INVOICE_PDF, true, parameters, viewName: viewName).ConfigureAwait(false);
		}

		public async Task<GetBalanceResponse> GetBalanceAsync (string msisdn, string viewName)
		{
			var parameters = new Dictionary<string, object>();

			parameters.Add("msisdn", msisdn);

			AddParamsVersion(parameters);

			// The boolean passed to PostAsync follows the endpoint choice: false for the public
			// URL and true for the protected one.
			if (ShouldUsePublicEndpoint ()) {
				return await RestService.PostAsync<GetBalanceResponse> (GET_BALANCE_PUBLIC, false, parameters, viewName: viewName).ConfigureAwait(false);
			} else {
				return await RestService.PostAsync<GetBalanceResponse> (GET_BALANCE_PROTECTED, true, parameters, viewName: viewName).ConfigureAwait(false);
			}
		}

		public async Task<GetCustomerBillingAccountInformationResponse> GetCustomerBillingAccountInformationAsync(string crmCustomerId, string source, string viewName)
		{
			var parameters = new Dictionary<string, object>();

			parameters.Add("crmCustomerId", crmCustomerId);
			parameters.Add("source", source);

			AddParamsVersion(parameters);

			return await RestService.PostAsync<GetCustomerBillingAccountInformationResponse>(GET_CUSTOMER_BILLING_INFORMATION, true, parameters, viewName: viewName).ConfigureAwait(false);
		}
	}
}

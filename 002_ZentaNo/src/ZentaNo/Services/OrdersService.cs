/*
 * Looks up customer case details by either an ID number or a service number. The request always
 * asks for the first 20 results, optionally narrowed by a date range. It is posted to a public or
 * protected URL, paired with the matching flag for PostAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ZentaNo.Services;
using ZentaNo.Interfaces;
using ZentaNo.Responses;
using ZentaNo.Requests;

namespace ZentaNo.Services
{
	public class OrdersService : BaseService, IOrdersService
	{
		protected const string GET_CUSTOMER_CASES_DETAIL = "https://apps.operator.example/eportal/eCustomer/api/getCustomerCaseDetail";
		protected const string GET_CUSTOMER_CASES_DETAIL_PUBLIC = "https://apps.operator.example/eportal/Public/api/getCustomerCaseDetail";

		public OrdersService (IRestService restService)
			: base(restService)
		{
		}
			
		public async Task<GetCustomerCasesDetailResponse> GetCustomerCasesDetailAsync(string number, string numberType, string viewName, DateTime? startDate = null, DateTime? endDate = null)
		{
			Dictionary<string, object> par = new Dictionary<string, object>();

			// The value is lower-cased so that "ID" or "Msisdn" also match. A null numberType
			// makes ToLower throw before the switch runs, and any other value throws
			// ArgumentOutOfRangeException.
			switch (numberType.ToLower()) {
				case "id":
					par.Add("idNumber", number);
					break;
				case "msisdn":
					par.Add("serviceNumber", number);
					break;
				default:
					throw new ArgumentOutOfRangeException("numberType", "No matching parameter type [" + numberType + "]");
			}

			// The paging values are sent as strings and are fixed, so only the first 20 cases are
			// ever requested.
			par.Add ("startIndex", "0");
			par.Add ("pageSize", "20");

			// The dates are added as DateTime values rather than formatted strings, which leaves
			// their format to however RestService serialises the dictionary.
			if (startDate.HasValue)
				par.Add ("startDate", startDate.Value);

			if (endDate.HasValue)
				par.Add ("endDate", endDate.Value);

			AddParamsVersion (par);


			string url = ShouldUsePublicEndpoint () ? GET_CUSTOMER_CASES_DETAIL_PUBLIC : GET_CUSTOMER_CASES_DETAIL;

			// The flag is the negation of the endpoint test, so the public URL goes with false, as
			// in GetBalanceAsync. ConfigureAwait(true) resumes on the captured context, unlike the
			// BillingService calls.
			return await RestService.PostAsync<GetCustomerCasesDetailResponse>(url, !ShouldUsePublicEndpoint(), par, null, 0, viewName).ConfigureAwait(true);
		}
			
	}
}

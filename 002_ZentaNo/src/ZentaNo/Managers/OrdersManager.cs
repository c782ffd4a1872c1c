/*
 * Looks up a customer's orders and cases. Orders go through the customer service by ID number.
 * Cases go through the orders service by ID number or MSISDN, and both case lookups share one
 * private method that checks the response and maps its payload with AutoMapper.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Services;

namespace ZentaNo.Managers
{
	/// <summary>
	/// The customer's orders and cases for tracking, found by ID number or by a service (MSISDN).
	/// </summary>
	public class OrdersManager : BaseManager, IOrdersManager
	{
		/// <summary>
		/// Report type sent with every orders lookup.
		/// </summary>
		const string ORDERS_REPORT_TYPE = "ALL";

		protected IOrdersService OrdersService { get; private set; }
		protected ICustomerService CustomerService { get; private set; }

		public OrdersManager(IOrdersService ordersService, ICustomerService customerService)
		{
			OrdersService = ordersService;
			CustomerService = customerService;
		}

		public async Task<GetCustomerOrdersDetailResponse.CustomerOrderPayload> GetCustomerOrdersDetailsAsync(string idNumber, string viewName)
		{
			var response = await CustomerService.GetCustomerOrdersPublicAsync(idNumber, ORDERS_REPORT_TYPE, viewName).ConfigureAwait(false);
			CheckServiceResponse(response);
			return response.Payload;
		}

		public Task<CustomerCasesDetailModel> GetCustomerCasesDetailFromIdAsync(string IDNumber, string viewName, DateTime? startDate = null, DateTime? endDate = null)
		{
			// The "id" key type tells the service the number is an ID number.
			return GetCustomerCasesDetailAsync(IDNumber, "id", viewName, startDate, endDate);
		}

		public Task<CustomerCasesDetailModel> GetCustomerCasesDetailFromMsisdnAsync(string msisdn, string viewName, DateTime? startDate = null, DateTime? endDate = null)
		{
			// Same lookup as above, with key type "msisdn".
			return GetCustomerCasesDetailAsync(msisdn, "msisdn", viewName, startDate, endDate);
		}

		/// <summary>
		/// Both dates are optional and are passed to the service as given, null included.
		/// </summary>
		async Task<CustomerCasesDetailModel> GetCustomerCasesDetailAsync(string number, string numberType, string viewName, DateTime? startDate, DateTime? endDate)
		{
			var response = await OrdersService.GetCustomerCasesDetailAsync(number, numberType, viewName, startDate, endDate).ConfigureAwait(false);
			CheckServiceResponse(response);
			// Needs a map from the payload type to CustomerCasesDetailModel in AutoMapper's static
			// configuration.
			return Mapper.Map<CustomerCasesDetailModel>(response.Payload);
		}
	}
}

/*
 * Declares customer lookups and actions: interactions, associated services and accounts, orders,
 * friendly-name updates, cases, tickets, PUK retrieval and CRM contact details.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Responses;
using ZentaNo.Models;
using ZentaNo.Requests;

namespace ZentaNo.Services
{
	public interface ICustomerService
	{
		Task<GetCustomerInteractionsDetailResponse> GetCustomerInteractionsAsync(string CustomerID, DateTime startDate, DateTime endDate, string viewName);
		/// <summary>
		/// The associated services and accounts calls take no customer identifier, only a viewName.
		/// </summary>
		Task<GetCustomerAssociatedServicesResponse>GetCustomerAssociatedServicesAsync(string viewName);
		Task<GetCustomerAssociatedAccountResponse>GetCustomerAssociatedAccountsAsync(string viewName);
		Task<GetCustomerOrdersDetailResponse>GetCustomerOrdersPublicAsync(string idNumber, string reportType, string viewName);
		Task<UpdateAccountServiceFriendlyNameResponse> UpdateAccountServiceFriendlyNameAsync(string type, string banOrServiceNumber, string friendlyName, string viewName);
		Task<CreateCaseResponse>CreateCaseAsync(CreateCaseRequest request, string viewName);
		Task<CreateTicketResponse>CreateTicketAsync(CreateTicketRequest request, string viewName);
		Task<GetPukResponse>GetPukAsync(string msisdn, string password, string viewName);
		/// <summary>
		/// startIndex and pageSize select one page of contact details per call.
		/// </summary>
		Task<GetCRMContactDetailsResponse>GetCRMContactDetailsAsync(string crmContactId, int startIndex, int pageSize, string viewName);
	}
}

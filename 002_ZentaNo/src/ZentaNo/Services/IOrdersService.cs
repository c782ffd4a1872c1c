/*
 * Declares case detail lookup; startDate and endDate default to null, so callers may omit the
 * range.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface IOrdersService
	{
		Task<GetCustomerCasesDetailResponse>GetCustomerCasesDetailAsync(string number, string numberType, string viewName, DateTime? startDate = null, DateTime? endDate = null);
	}
}

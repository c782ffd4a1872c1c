/*
 * Declares device lookups for an msisdn, IMEI and device model, plus a version check keyed by app
 * name and operating system.
 */
using System.Threading.Tasks;
using ZentaNo.Models;
using ZentaNo.Requests;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface IDeviceService
	{
		Task<GetIMEIResponse> GetIMEINumberAsync(string msisdn, string viewName);
		Task<GetDeviceAndModelResponse> GetDeviceAndModelAsync(string msisdn, string viewName);
		Task<OdaVersionResponse> OdaVersionAsync (string appName, string os, string viewName);
	}
}

/*
 * Declares reading an msisdn's security level and setting it protected or unprotected; each
 * returns the same MSISDNSecurityLevelResponse type.
 */
using System.Threading.Tasks;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface IMSISDNService
	{
		Task<MSISDNSecurityLevelResponse>GetMSISDNSecurityLevelAsync(string msisdn, string viewName);
		Task<MSISDNSecurityLevelResponse>SetMSISDNProtectedAsync(string msisdn, string viewName);
		Task<MSISDNSecurityLevelResponse>SetMSISDNUnprotectedAsync(string msisdn, string viewName);
	}
}

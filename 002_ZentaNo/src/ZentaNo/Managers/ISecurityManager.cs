/*
 * Declares ONNET session and MSISDN protection calls that return app models;
 * CheckAndCreateONNETSessionAsync takes only a viewName, so its caller supplies no session token.
 */
using System.Threading.Tasks;
using ZentaNo.Models;

namespace ZentaNo.Managers
{
	public interface ISecurityManager
	{
		Task<ONNETSession> CheckONNETSessionAsync (string viewName);
		Task<string> CreateONNETSessionAsync(string sessionToken, string viewName);
		Task<ONNETSession> CheckAndCreateONNETSessionAsync(string viewName);
		Task<MSISDNSecurityLevel> GetMSISDNSecurityLevelAsync (string msisdn, string viewName);
		Task<MSISDNSecurityLevel> SetMSISDNProtectedAsync(string msisdn, string viewName);
		Task<MSISDNSecurityLevel> SetMSISDNUnprotectedAsync(string msisdn, string viewName);
	}
}

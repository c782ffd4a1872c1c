/*
 * Declares checking for an ONNET session and creating one from a session token.
 */
using System.Threading.Tasks;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface IONNETService
	{
		Task<CheckONNETSessionResponse> CheckONNETSessionAsync (string viewName);
		Task<CreateONNETSessionResponse> CreateONNETSessionAsync (string sessionToken, string viewName);
	}
}

/*
 * Declares account linking, sent as one LinkAccountRequest object rather than separate fields.
 */
using System.Threading.Tasks;
using ZentaNo.Requests;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface IAccountService
	{
		Task<LinkAccountResponse> PostLinkAccountAsync(LinkAccountRequest request, string viewName);
	}
}

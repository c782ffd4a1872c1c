/*
 * Declares command centre menu loading and multi-SIM group queries for an msisdn, including
 * setting the group's primary SIM.
 */
using System.Threading.Tasks;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface ICommandCentreService
	{
		Task<CommandCentreMenuItemsResponse> GetCommandCentreMenuItemsAsync(string msisdn, string viewName);
		Task<GetMultiSimGroupInfoResponse> GetMultiSimGroupInfoAsync(string msisdn, string viewName);
		Task<GetMultiSimPrimaryOptionsResponse>GetMultiSimPrimaryOptionsAsync (string msisdn, string viewName);
		/// <summary>
		/// Returns BaseResponseEmptyPayload, so no data comes back beyond the base response.
		/// </summary>
		Task<BaseResponseEmptyPayload> SetMultiSimPrimaryAsync (string msisdn, string primarySim, string crmCustomerId, string viewName);
	}
}

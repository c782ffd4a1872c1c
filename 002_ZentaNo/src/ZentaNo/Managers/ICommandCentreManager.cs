/*
 * Multi-SIM group operations keyed by msisdn. Two queries return MultiSimCardModel lists, and a
 * third call sets the primary SIM, taking a CRM customer id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZentaNo.Models;
using ZentaNo.Responses;

namespace ZentaNo.Managers
{
    public interface ICommandCentreManager
    {
        Task<List<MultiSimCardModel>> GetMultiSimGroupInfoAsync(string msisdn, string viewName);
        Task<List<MultiSimCardModel>> GetMultiSimPrimaryOptionsAsync(string msisdn, string viewName);
        Task<BaseResponseEmptyPayload> SetMultiSimPrimaryAsync(string msisdn, string primarySim, string crmCustomerId, string viewName);
    }
}

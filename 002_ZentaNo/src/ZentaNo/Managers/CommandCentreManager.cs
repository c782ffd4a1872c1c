/*
 * Fetches and changes a customer's multi-SIM group through the command-centre service. Each call
 * passes its response to CheckServiceResponse before the payload is read. The two list calls
 * convert each SIM into a MultiSimCardModel through ToMultiSimCard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Services;

namespace ZentaNo.Managers
{
    public class CommandCentreManager : BaseManager, ICommandCentreManager
    {
        protected ICommandCentreService CommandCentreService { get; private set; }

        public CommandCentreManager(ICommandCentreService commandCentreService)
        {
            CommandCentreService = commandCentreService;
        }

        public async Task<List<MultiSimCardModel>> GetMultiSimGroupInfoAsync(string msisdn, string viewName)
        {
            var response = await CommandCentreService.GetMultiSimGroupInfoAsync(msisdn, viewName);
            CheckServiceResponse<GetMultiSimGroupInfoResponse>(response);
            // In this response IsPrimary is text, so only "true" in any letter case counts as
            // primary. Null or any other text is false.
            return response.Payload.Select(sim => ToMultiSimCard(sim.Msisdn, string.Equals(sim.IsPrimary, "true", StringComparison.OrdinalIgnoreCase), sim.Status)).ToList();
        }

        public async Task<List<MultiSimCardModel>> GetMultiSimPrimaryOptionsAsync(string msisdn, string viewName)
        {
            var response = await CommandCentreService.GetMultiSimPrimaryOptionsAsync(msisdn, viewName);
            CheckServiceResponse<GetMultiSimPrimaryOptionsResponse>(response);
            // This response already gives IsPrimary as a bool.
            return response.Payload.Select(sim => ToMultiSimCard(sim.Msisdn, sim.IsPrimary, sim.Status)).ToList();
        }

        public async Task<BaseResponseEmptyPayload> SetMultiSimPrimaryAsync(string msisdn, string primarySim, string crmCustomerId, string viewName)
        {
            var response = await CommandCentreService.SetMultiSimPrimaryAsync(msisdn, primarySim, crmCustomerId, viewName);
            CheckServiceResponse<BaseResponseEmptyPayload>(response);
            return response;
        }

        /// <summary>
        /// Parses the status after removing spaces, ignoring case. For example, "In Progress"
        /// becomes "InProgress" and matches a member of that name. Null, empty or unmatched text
        /// gives MultiSimStatus.Unknown, while StatusName keeps the raw text for display. PlanName
        /// repeats the number.
        /// </summary>
        private static MultiSimCardModel ToMultiSimCard(string msisdn, bool isPrimary, string status)
        {
            MultiSimStatus simStatus;
            return new MultiSimCardModel
            {
                Msisdn = msisdn,
                PlanName = msisdn,
                IsPrimary = isPrimary,
                Status = Enum.TryParse((status ?? string.Empty).Replace(" ", string.Empty), true, out simStatus) ? simStatus : MultiSimStatus.Unknown,
                StatusName = status
            };
        }
    }
}

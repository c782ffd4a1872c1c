/*
 * Provides the fault-logging flow: pick a line, check its entitlement, degradation and migration
 * state, run and poll line tests, and log a ticket. Fault lines come from the user account
 * manager's associated services. Every other call goes to the issue service, and
 * CheckServiceResponse runs on the response before anything is returned or read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Services;
using ZentaNo.ViewModels;

namespace ZentaNo.Managers
{
    public class IssueManager : BaseManager, IIssueManager
    {
        /// <summary>
        /// Issue service that the entitlement, test and ticket calls go to.
        /// </summary>
        protected IIssueService IssueService { get; private set; }
        /// <summary>
        /// Account manager that supplies the associated services for GetFaultsAsync.
        /// </summary>
        protected IUserAccountManager UserAccountManager { get; private set; }

        public IssueManager(IIssueService issueService, IUserAccountManager userAccountManager)
        {
            IssueService = issueService;
            UserAccountManager = userAccountManager;
        }

        /// <summary>
        /// The user's lines a fault can be logged on: each associated service, by its number.
        /// </summary>
        public async Task<LogAFaultAccountResult> GetFaultsAsync(string viewName)
        {
            // Services marked Hidden are left out. The display name falls back to the product name
            // when the friendly name is null or empty.
            var services = await UserAccountManager.GetAssociatedServicesAsync(viewName);
            return new LogAFaultAccountResult
            {
                LogAFaultItems = services.Where(s => !s.Hidden).Select(s => new LogAFaultItemViewModel
                {
                    SupplierId = s.ServiceNumber,
                    ProductFriendlyName = string.IsNullOrEmpty(s.FriendlyName) ? s.ProductName : s.FriendlyName,
                    CustomerFriendlyName = s.CustomerName
                }).ToList()
            };
        }

        public async Task<GetServiceEntitlementResponse> GetServiceEntitlementAsync(string affectedEntityType, string affectedEntityId, string viewName)
        {
            // Returns the checked response whole, so callers read its payload themselves.
            var response = await IssueService.GetServiceEntitlementAsync(affectedEntityType, affectedEntityId, viewName).ConfigureAwait(false);
            CheckServiceResponse(response);
            return response;
        }

        public async Task<GetServiceDegradationStatusResponse> GetServiceDegradationStatusAsync(string keyType, string keyValue, string viewName)
        {
            var response = await IssueService.GetServiceDegradationStatusAsync(keyType, keyValue, viewName).ConfigureAwait(false);
            CheckServiceResponse(response);
            return response;
        }

        public async Task<List<LogAnIssueTestDataItemViewModel>> GetEntityTestsAsync(string entityType, string entityId, string symptom, string sourceClass, string viewName)
        {
            var response = await IssueService.GetAvailableEntityTestsAsync(entityType, entityId, viewName).ConfigureAwait(false);
            CheckServiceResponse(response);
            // A missing payload or test list gives an empty list instead of an exception.
            return (response.payload?.availableEntityTests ?? new List<AvailableEntityTest>()).Select(t => new LogAnIssueTestDataItemViewModel
            {
                TestType = t.testType,
                Description = t.testDescription,
                ExecutionTime = t.executionTime
            }).ToList();
        }

        /// <summary>
        /// Starts a test of the entity; returns the test request's id.
        /// </summary>
        public async Task<string> CreateEntityTestAsync(string entityType, string entityId, string symptom, string testtype, string viewName)
        {
            // The id returned here is what GetEntityTestResultsAsync later matches against the
            // cached results.
            var response = await IssueService.CreateEntityTestAsync(entityType, entityId, symptom, testtype, viewName).ConfigureAwait(false);
            CheckServiceResponse(response);
            // Reads Payload without a null check once the response has been checked.
            return response.Payload.TestRequestID;
        }

        /// <summary>
        /// The result of the test request, or null while it has not completed.
        /// </summary>
        public async Task<LogAnIssueTestDataItemViewModel> GetEntityTestResultsAsync(string testRequestId, string entityType, string entityId, string symptom, string sourceClass, string viewName)
        {
            // Fetches all previous results for the entity, then looks for the entry with the
            // requested test id; this can be called repeatedly until that test completes.
            var response = await IssueService.GetEntityPreviousTestResultsAsync(entityType, entityId, symptom, sourceClass, viewName).ConfigureAwait(false);
            CheckServiceResponse(response);
            foreach (var test in response.Payload?.EntityPreviousTestResults ?? new List<GetPreviousEntityTestsResponse.EntityPreviousTestResult>())
            {
                // Looks only at this test's cached results; a null list is treated as no match.
                var result = test.CachedResults?.FirstOrDefault(r => r.TestRequestID == testRequestId);
                // Skips a match that has no result body or whose status is not "Completed", in any
                // letter case.
                if (result?.TestRequestResult == null || !string.Equals(result.InteractionStatus, "Completed", StringComparison.OrdinalIgnoreCase))
                    continue;
                // TestType falls back to the outer test's type when the cached result has none.
                // ExecutionTime always comes from the outer test.
                return new LogAnIssueTestDataItemViewModel
                {
                    TestType = result.TestType ?? test.TestType,
                    Description = result.TestRequestResult.TestResultSummary,
                    ExecutionDateTime = result.TestRequestResult.TestResultDate,
                    ExecutionTime = test.ExecutionTime,
                    InteractionStatus = result.InteractionStatus,
                    ProbableRootCause = result.TestRequestResult.ProbableRootCause
                };
            }
            // No completed match in any test gives null; callers treat this as not finished yet.
            return null;
        }

        public async Task<GetLogAFaultSymptomsResponse> GetLogAFaultSymptomsAsync(string product, string viewName)
        {
            // The first argument is fixed to "Prirodex"; callers choose only the product.
            var response = await IssueService.GetLogAFaultSymptomsAsync("Prirodex", product, viewName).ConfigureAwait(false);
            CheckServiceResponse(response);
            return response;
        }

        public async Task<GetBusinessEntityMigrationStatusResponse> GetBusinessEntityMigrationStatusAsync(string serviceId, string viewName)
        {
            // Looks the entity up by the fixed key type "Service ID".
            var response = await IssueService.GetBusinessEntityMigrationStatusAsync("Service ID", serviceId, viewName).ConfigureAwait(false);
            CheckServiceResponse(response);
            return response;
        }

        /// <summary>
        /// Logs a fault ticket on the number, for the user to be contacted on mobile (and email).
        /// </summary>
        public async Task<CreateTicketInteractionResponse> CreateTicketInteractionAsync(string bssStack,
            string ticketType,
            string ticketSubType,
            string apid,
            string number,
            string description,
            string symptom,
            string probableRootCause,
            string firstName,
            string lastName,
            string mobile,
            string emailAddress,
            string attribute1,
            string attribute2,
            string attribute3,
            string viewName)
        {
            // Each call passes a new GUID as an identifier, so repeated calls make separate
            // requests. bssStack fills two positions. The ticket is sent with status "Open", key
            // type "Service ID" for the number, and contact method "Mobile". The numeric and
            // boolean literals are passed unchanged.
            var response = await IssueService.CreateTicketInteractionAsync(true, false, bssStack, Guid.NewGuid().ToString(), ticketType, ticketSubType,
                bssStack, 3, 3, 3, false, 0, "Open", number, "Service ID", apid, description, symptom, probableRootCause,
                firstName, lastName, "Mobile", mobile, emailAddress, attribute1, attribute2, attribute3, viewName).ConfigureAwait(false);
            CheckServiceResponse(response);
            return response;
        }
    }
}

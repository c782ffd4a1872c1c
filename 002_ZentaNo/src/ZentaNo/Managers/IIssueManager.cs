/*
 * Fault-logging operations: running and reading entity tests, checking entitlement, degradation
 * and migration status, listing symptoms and faults, and opening a ticket interaction. All of them
 * are async and end with a viewName parameter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZentaNo.Responses;
using ZentaNo.ViewModels;
using ZentaNo.Models;

namespace ZentaNo.Managers
{
    public interface IIssueManager
    {
        /// <summary>
        /// Lists the tests for an entity. A single result is fetched by testRequestId using the
        /// same entity, symptom and sourceClass values, and CreateEntityTestAsync returns a string.
        /// </summary>
        Task<List<LogAnIssueTestDataItemViewModel>> GetEntityTestsAsync(string entityType, string entityId, string symptom, string sourceClass, string viewName);

        Task<LogAnIssueTestDataItemViewModel> GetEntityTestResultsAsync(string testRequestId, string entityType, string entityId, string symptom, string sourceClass, string viewName);

        Task<GetServiceEntitlementResponse> GetServiceEntitlementAsync(string affectedEntityType, string affectedEntityId, string viewName);

        Task<GetServiceDegradationStatusResponse> GetServiceDegradationStatusAsync(string keyType, string keyValue, string viewName);

        Task<string> CreateEntityTestAsync(string entityType, string entityId, string symptom, string testtype, string viewName);

        Task<GetLogAFaultSymptomsResponse> GetLogAFaultSymptomsAsync(string product, string viewName);

        /// <summary>
        /// Sixteen string parameters in a fixed order with no defaults. Because every one is a
        /// string, swapping two arguments still compiles.
        /// </summary>
        Task<CreateTicketInteractionResponse> CreateTicketInteractionAsync(string bssStack,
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
            string viewName);

        Task<GetBusinessEntityMigrationStatusResponse> GetBusinessEntityMigrationStatusAsync(string serviceId, string viewName);

        Task<LogAFaultAccountResult> GetFaultsAsync(string viewName);
    }
}

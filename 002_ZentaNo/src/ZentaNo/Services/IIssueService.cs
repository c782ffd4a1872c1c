/*
 * Declares fault handling: available and previous entity tests, fault symptoms, service
 * entitlement and degradation status, creating tests and ticket interactions, and migration
 * status.
 */
using System.Threading.Tasks;
using ZentaNo.Responses;
using ZentaNo.Requests;

namespace ZentaNo.Services
{
	public interface IIssueService
	{
		/// <summary>
		/// Available tests, previous results and test creation are keyed by the same entityType and
		/// entityId pair.
		/// </summary>
		Task<GetAvailableEntityTestsResponse>GetAvailableEntityTestsAsync(string entityType, string entityId, string viewName);
		Task<GetLogAFaultSymptomsResponse> GetLogAFaultSymptomsAsync (string system, string product, string viewName);
		Task<GetPreviousEntityTestsResponse> GetEntityPreviousTestResultsAsync(string entityType, string entityId, string symptom, string sourceClass, string viewName);
		Task<GetServiceEntitlementResponse>GetServiceEntitlementAsync(string affectedEntityType, string affectedEntityId, string viewName);
		Task<GetServiceDegradationStatusResponse>GetServiceDegradationStatusAsync(string keyType, string keyValue, string viewName);
		Task<CreateEntityTestResponse>CreateEntityTestAsync(string entityType, string entityId, string symptom, string testtype, string viewName);
		/// <summary>
		/// Takes 28 positional arguments, mostly strings, so swapped arguments still compile; named
		/// arguments guard the order. isDirectRoutingRequired is an int while the other flags are
		/// bools, and attribute1 to attribute3 are free strings.
		/// </summary>
		Task<CreateTicketInteractionResponse>CreateTicketInteractionAsync(bool serviceEntitled, bool ucocIndicator, string bssStack, string clientReference, string ticketType, string ticketSubtype, string targetSystem, int priority, int urgency, int severity, bool escalationIndicator, int isDirectRoutingRequired, string ticketStatus, string affectedEntityId, string affectedEntityType, string affectedEntityAlias, string description, string symptom, string probableRootCause, string firstName, string lastName, string contactType, string mobile, string emailAddress, string attribute1, string attribute2, string attribute3, string viewName);
		Task<GetBusinessEntityMigrationStatusResponse>GetBusinessEntityMigrationStatusAsync(string serviceInd, string serviceId, string viewName);
	}
}

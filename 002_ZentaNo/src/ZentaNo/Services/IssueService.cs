/*
 * Wraps eight endpoints under one public API path: entitlement and degradation lookups, listing,
 * running and reviewing entity tests, fault symptoms, ticket-interaction creation and migration
 * status. Each method packs its arguments into a new dictionary whose keys are the field names
 * expected in the request, and most also add the version-1 marker. Each returns the typed result
 * of a single RestService.PostAsync call. Every call passes false as the second PostAsync
 * argument. No method validates input or catches exceptions, so null arguments are sent as null
 * values and REST failures propagate to the caller.
 */
using ZentaNo.Requests;
using ZentaNo.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZentaNo.Services
{
    public class IssueService : BaseService, IIssueService
    {
        /// <summary>
        /// All eight URLs are absolute constants sharing one host and path prefix; only the final
        /// segment differs.
        /// </summary>
        protected const string GET_SERVICE_ENTITLEMENT = "https://apps.operator.example/jaguar/public/api/getServiceEntitlement";
        protected const string GET_SERVICE_DEGRADATION_STATUS = "https://apps.operator.example/jaguar/public/api/getServiceDegradationStatus";
        protected const string GET_AVAILABLE_ENTITY_TESTS = "https://apps.operator.example/jaguar/public/api/getAvailableEntityTests";
        protected const string CREATE_ENTITY_TEST = "https://apps.operator.example/jaguar/public/api/createEntityTest";
        protected const string CREATE_TICKET_INTERACTION = "https://apps.operator.example/jaguar/public/api/createTicketInteraction";
        protected const string GET_LOG_A_FAULT_SYMPTOMS = "https://apps.operator.example/jaguar/public/api/getLogAFaultSymptoms";
        protected const string GET_PREVIOUS_ENTITY_TEST = "https://apps.operator.example/jaguar/public/api/getEntityPreviousTestResults";
        protected const string GET_BUSINESS_ENTITY_MIGRATION_STATUS = "https://apps.operator.example/jaguar/public/api/getBusinessEntityMigrationStatus";


        public IssueService(IRestService restService) : base(restService)
        {

        }

        public async Task<GetAvailableEntityTestsResponse> GetAvailableEntityTestsAsync(string entityType, string entityId, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Keys here are all lower-case ("entitytype", "entityid"), whereas
            // GetEntityPreviousTestResultsAsync sends camel-case keys for the same kind of
            // arguments.
            parameters.Add("entitytype", entityType);
            parameters.Add("entityid", entityId);
            AddParamsVersion(parameters, 1);
            return await RestService.PostAsync<GetAvailableEntityTestsResponse>(GET_AVAILABLE_ENTITY_TESTS, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetServiceEntitlementResponse> GetServiceEntitlementAsync(string affectedEntityType, string affectedEntityId, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // These key names match the affected-entity keys in CreateTicketInteractionAsync, so
            // the same type and id strings can be passed to both methods.
            parameters.Add("affectedentitytype", affectedEntityType);
            parameters.Add("affectedentityid", affectedEntityId);
            return await RestService.PostAsync<GetServiceEntitlementResponse>(GET_SERVICE_ENTITLEMENT, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetServiceDegradationStatusResponse> GetServiceDegradationStatusAsync(string keyType, string keyValue, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // keyType and keyValue are sent as a pair under "keytype" and "keyvalue", without any
            // check.
            parameters.Add("keytype", keyType);
            parameters.Add("keyvalue", keyValue);
            return await RestService.PostAsync<GetServiceDegradationStatusResponse>(GET_SERVICE_DEGRADATION_STATUS, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetLogAFaultSymptomsResponse> GetLogAFaultSymptomsAsync(string system, string product, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("system", system);
            parameters.Add("product", product);
            AddParamsVersion(parameters, 1);
            return await RestService.PostAsync<GetLogAFaultSymptomsResponse>(GET_LOG_A_FAULT_SYMPTOMS, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<CreateEntityTestResponse> CreateEntityTestAsync(string entityType, string entityId, string symptom, string testtype, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Uses the same lower-case entity keys as GetAvailableEntityTestsAsync, plus symptom
            // and testtype.
            parameters.Add("entitytype", entityType);
            parameters.Add("entityid", entityId);
            parameters.Add("symptom", symptom);
            parameters.Add("testtype", testtype);
            AddParamsVersion(parameters, 1);
            return await RestService.PostAsync<CreateEntityTestResponse>(CREATE_ENTITY_TEST, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetPreviousEntityTestsResponse> GetEntityPreviousTestResultsAsync(string entityType, string entityId, string symptom, string sourceClass, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Key spelling differs from the other entity methods: camel-case, with ID in capitals.
            // Renaming a key here changes what is sent.
            parameters.Add("entityType", entityType);
            parameters.Add("entityID", entityId);
            parameters.Add("sourceClass", sourceClass);
            parameters.Add("symptom", symptom);
            AddParamsVersion(parameters, 1);
            return await RestService.PostAsync<GetPreviousEntityTestsResponse>(GET_PREVIOUS_ENTITY_TEST, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        /// <summary>
        /// Takes 27 values plus viewName and maps each one to a lower-case key of the same name.
        /// Because the list is long and positional, arguments of the same type, such as the four
        /// ints or the three attribute strings, can be swapped without a compile error.
        /// </summary>
        public async Task<CreateTicketInteractionResponse> CreateTicketInteractionAsync(bool serviceEntitled,
                                                                        bool ucocIndicator,
                                                                        string bssStack,
                                                                        string clientReference,
                                                                        string ticketType,
                                                                        string ticketSubtype,
                                                                        string targetSystem,
                                                                        int priority,
                                                                        int urgency,
                                                                        int severity,
                                                                        bool escalationIndicator,
                                                                        int isDirectRoutingRequired,
                                                                        string ticketStatus,
                                                                        string affectedEntityId,
                                                                        string affectedEntityType,
                                                                        string affectedEntityAlias,
                                                                        string description,
                                                                        string symptom,
                                                                        string probableRootCause,
                                                                        string firstName,
                                                                        string lastName,
                                                                        string contactType,
                                                                        string mobile,
                                                                        string emailAddress,
                                                                        string attribute1,
                                                                        string attribute2,
                                                                        string attribute3,
                                                                        string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Booleans and ints are stored boxed in their own types, not as strings, so their wire
            // form is left to the REST layer. isDirectRoutingRequired is an int while
            // escalationIndicator is a bool.
            parameters.Add("serviceentitled", serviceEntitled);
            parameters.Add("ucocindicator", ucocIndicator);
            parameters.Add("bssstack", bssStack);
            parameters.Add("clientreference", clientReference);
            parameters.Add("tickettype", ticketType);
            parameters.Add("ticketsubtype", ticketSubtype);
            parameters.Add("targetsystem", targetSystem);
            parameters.Add("priority", priority);
            parameters.Add("urgency", urgency);
            parameters.Add("severity", severity);
            parameters.Add("escalationindicator", escalationIndicator);
            parameters.Add("isdirectroutingrequired", isDirectRoutingRequired);
            parameters.Add("ticketstatus", ticketStatus);
            parameters.Add("affectedentityid", affectedEntityId);
            parameters.Add("affectedentitytype", affectedEntityType);
            parameters.Add("affectedentityalias", affectedEntityAlias);
            parameters.Add("description", description);
            parameters.Add("symptom", symptom);
            parameters.Add("probablerootcause", probableRootCause);
            // Contact details (names, contact type, mobile, email) sit in the same flat dictionary
            // as the ticket fields; no nested contact object is built.
            parameters.Add("firstname", firstName);
            parameters.Add("lastname", lastName);
            parameters.Add("contacttype", contactType);
            parameters.Add("mobile", mobile);
            parameters.Add("emailaddress", emailAddress);
            parameters.Add("attribute1", attribute1);
            parameters.Add("attribute2", attribute2);
            parameters.Add("attribute3", attribute3);
            AddParamsVersion(parameters, 1);

            return await RestService.PostAsync<CreateTicketInteractionResponse>(CREATE_TICKET_INTERACTION, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }

        public async Task<GetBusinessEntityMigrationStatusResponse> GetBusinessEntityMigrationStatusAsync(string serviceInd, string serviceId, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // serviceInd and serviceId go under the lower-case keys "serviceind" and "serviceid",
            // followed by the version-1 marker.
            parameters.Add("serviceind", serviceInd);
            parameters.Add("serviceid", serviceId);
            AddParamsVersion(parameters, 1);
            return await RestService.PostAsync<GetBusinessEntityMigrationStatusResponse>(GET_BUSINESS_ENTITY_MIGRATION_STATUS, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
        }
    }


}

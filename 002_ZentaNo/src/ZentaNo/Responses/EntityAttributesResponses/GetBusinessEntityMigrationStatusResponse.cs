/*
 * Deserializes a business entity's migration status. A payload wraps the status, and the status
 * holds a stack name and a rollout summary. The summary carries customer, account and order
 * identifiers plus one Product, whose flexible attributes are a list of name–value pairs. These
 * classes are declared at namespace level rather than nested in the response class, so Product,
 * Attributes and the others are referenced directly as ZentaNo.Responses types.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    public class GetBusinessEntityMigrationStatusResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public GetBusinessEntityMigrationStatusPayload Payload { get; set; }
    }

    public class GetBusinessEntityMigrationStatusPayload
    {
        [JsonProperty("businessEntityMigrationStatus")]
        public BusinessEntityMigrationStatus BusinessEntityMigrationStatus { get; set; }
    }

    public class BusinessEntityMigrationStatus
    {
        /// <summary>
        /// The JSON key keeps its own casing. When reading, Json.NET tries an exact match first and
        /// then falls back to a case-insensitive match.
        /// </summary>
        [JsonProperty("bSSStack")]
        public string BssStack { get; set; }

        [JsonProperty("rolloutSummary")]
        public RolloutSummary RolloutSummary { get; set; }
    }

    public class RolloutSummary
    {

        /// <summary>
        /// ContractId is filled from the JSON key contactId, so changing the attribute changes
        /// which value arrives here.
        /// </summary>
        [JsonProperty("contactId")]
        public string ContractId { get; set; }

        [JsonProperty("customerId")]
        public string CustomerId { get; set; }

        [JsonProperty("businessOrganizationId")]
        public string BusinessOrganizationId { get; set; }

        [JsonProperty("customer")]
        public string Customer { get; set; }

        /// <summary>
        /// This is the namespace-level Product declared below, not
        /// GetBundleHierarchyResponse.Product, which is nested in that class.
        /// </summary>
        [JsonProperty("product")]
        public Product Product { get; set; }

        [JsonProperty("billingAccount")]
        public string BillingAccount { get; set; }

        [JsonProperty("financialAccount")]
        public string FinancialAccount { get; set; }

        [JsonProperty("billingArrangement")]
        public string BillingArrangement { get; set; }

        [JsonProperty("caseType")]
        public string CaseType { get; set; }

        [JsonProperty("order")]
        public string Order { get; set; }
    }

    public class Product
    {
        /// <summary>
        /// Null when the JSON omits flexibleAttributes, so reading Attributes needs a null check at
        /// both levels.
        /// </summary>
        [JsonProperty("flexibleAttributes")]
        public FlexibleAttributes FlexibleAttributes { get; set; }

        [JsonProperty("assignedProductID")]
        public string AssignedProductId { get; set; }

        [JsonProperty("catalogueID")]
        public string CatalogueId { get; set; }

        [JsonProperty("catalogueCode")]
        public string CatalogueCode { get; set; }

        [JsonProperty("catalogueName")]
        public string CatalogueName { get; set; }

        [JsonProperty("productVersion")]
        public string ProductVersion { get; set; }

        [JsonProperty("serviceID")]
        public string ServiceId { get; set; }

        [JsonProperty("serviceType")]
        public string ServiceType { get; set; }

        [JsonProperty("entityType")]
        public string EntityType { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("sourceSystem")]
        public string SourceSystem { get; set; }
    }

    public class FlexibleAttributes
    {
        [JsonProperty("attributes")]
        public List<Attributes> Attributes { get; set; }
    }

    /// <summary>
    /// Each entry is one name–value pair. Names may repeat within the list, because nothing here
    /// enforces uniqueness.
    /// </summary>
    public class Attributes
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}

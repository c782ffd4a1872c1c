/*
 * Shapes a single-product reply for Newtonsoft.Json. The payload is one product object, whose
 * identifiers, catalogue and service fields are mostly strings, plus a list of attributes with an
 * id, a name and a value. Three members are typed object, so they accept any JSON shape and hold
 * the raw parsed value instead of a typed one.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetProductResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public Product Payload { get; set; }

        public class Product
        {
            /// <summary>
            /// Id is a long, so a missing key leaves 0 and a JSON null makes the whole
            /// deserialisation fail.
            /// </summary>
            [JsonProperty("id")]
            public long Id { get; set; }
            [JsonProperty("assignedProductID")]
            public string AssignedProductID { get; set; }
            [JsonProperty("catalogueID")]
            public string CatalogueID { get; set; }
            [JsonProperty("catalogueCode")]
            public string CatalogueCode { get; set; }
            /// <summary>
            /// These object-typed members receive a string, number or bool for scalar JSON, and a
            /// JObject or JArray for structured JSON. Callers must check the runtime type before
            /// use.
            /// </summary>
            [JsonProperty("catalogueName")]
            public object CatalogueName { get; set; }
            [JsonProperty("productVersionID")]
            public object ProductVersionID { get; set; }
            [JsonProperty("serviceID")]
            public string ServiceID { get; set; }
            [JsonProperty("serviceType")]
            public string ServiceType { get; set; }
            [JsonProperty("entityType")]
            public string EntityType { get; set; }
            [JsonProperty("subEntityType")]
            public string SubEntityType { get; set; }
            [JsonProperty("offer")]
            public object Offer { get; set; }
            [JsonProperty("endDate")]
            public string EndDate { get; set; }
            [JsonProperty("state")]
            public string State { get; set; }
            [JsonProperty("status")]
            public string Status { get; set; }
            [JsonProperty("sourceSystem")]
            public string SourceSystem { get; set; }
            [JsonProperty("domainIndicator")]
            public string DomainIndicator { get; set; }
            /// <summary>
            /// This list is null when the key is absent.
            /// </summary>
            [JsonProperty("flexibleAttributes")]
            public List<Flexibleattribute> FlexibleAttributes { get; set; }
        }

        public class Flexibleattribute
        {
            [JsonProperty("id")]
            public long Id { get; set; }
            [JsonProperty("name")]
            public string Name { get; set; }
            /// <summary>
            /// The attributes fix these capitalised key spellings, which differ from the lower-case
            /// id and name. Keep them unchanged if the properties are renamed.
            /// </summary>
            [JsonProperty("Value")]
            public string Value { get; set; }
            [JsonProperty("FriendlyName")]
            public string FriendlyName { get; set; }
            [JsonProperty("Category")]
            public string Category { get; set; }
        }
    }
}

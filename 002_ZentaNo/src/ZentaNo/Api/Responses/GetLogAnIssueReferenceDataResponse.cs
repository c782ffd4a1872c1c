/*
 * Maps issue-logging reference JSON: payload, then ReferenceData, which holds two separate lists,
 * one of service types and one of symptom mappings. Both lists and the objects above them can be
 * null when their keys are absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetLogAnIssueReferenceDataResponse : BaseResponse
    {
        [JsonProperty("payload")] public Payload PayloadReferenceData { get; set; }

        public class Payload
        {
            [JsonProperty("referenceData")] public ReferenceData ReferenceDataResult { get; set; }
        }

        public class ReferenceData
        {
            [JsonProperty("serviceTypeList")] public List<ServiceType> ServiceTypes { get; set; }

            /// <summary>
            /// This SymptomMapping is a separate nested type from the one in
            /// GetLogAFaultSymptomsResponse, with a different set of fields, so instances of the
            /// two cannot be used in place of each other.
            /// </summary>
            [JsonProperty("symptomMappingList")] public List<SymptomMapping> SymptomMappings { get; set; }
        }

        public class ServiceType
        {
            /// <summary>
            /// Nullable, so a missing or null id reads as null instead of 0.
            /// </summary>
            [JsonProperty("id")] public int? Id { get; set; }

            [JsonProperty("serviceName")] public string ServiceName { get; set; }
        }

        public class SymptomMapping
        {
            /// <summary>
            /// Also nullable, matching the ServiceType id handling.
            /// </summary>
            [JsonProperty("id")] public int? Id { get; set; }

            [JsonProperty("name")] public string Name { get; set; }

            [JsonProperty("productSubType")] public string ProductSubType { get; set; }

            [JsonProperty("productFriendly")] public string ProductFriendly { get; set; }

            [JsonProperty("categoryName")] public string CategoryName { get; set; }

            [JsonProperty("categoryInd")] public string CategoryInd { get; set; }

            [JsonProperty("iconReference")]
            public string IconReference { get; set; }

            [JsonProperty("attribute1")] public string Attribute1 { get; set; }

            [JsonProperty("attribute2")] public string Attribute2 { get; set; }

            [JsonProperty("attribute3")] public string Attribute3 { get; set; }

            [JsonProperty("type1")] public string Type1 { get; set; }

            [JsonProperty("type2")] public string Type2 { get; set; }

            [JsonProperty("type3")] public string Type3 { get; set; }
        }
    }
}

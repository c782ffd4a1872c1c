/*
 * Maps fault-symptom JSON: payload, then a single Symptoms object, then a list of SymptomMapping
 * entries. Each entry carries an id, names and three attribute and three type strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetLogAFaultSymptomsResponse : BaseResponse
    {
        /// <summary>
        /// The property name differs from both its key and the nested class name; the attribute
        /// alone binds it to "payload".
        /// </summary>
        [JsonProperty("payload")] public Payload PayloadReferenceData { get; set; }

        public class Payload
        {
            [JsonProperty("symptoms")] public Symptom Symptoms { get; set; }
        }

        public class Symptom
        {
            [JsonProperty("symptomMappingList")] public List<SymptomMapping> SymptomMappings { get; set; }
        }

        public class SymptomMapping
        {
            /// <summary>
            /// Nullable, so a missing or null id reads as null instead of causing an error or
            /// defaulting to 0.
            /// </summary>
            [JsonProperty("id")] public int? Id { get; set; }

            [JsonProperty("systemName")] public string SystemName { get; set; }

            [JsonProperty("productEntityRef")] public string ProductEntityRef { get; set; }

            [JsonProperty("productFriendly")] public string ProductFriendly { get; set; }

            [JsonProperty("attribute1")] public string Attribute1 { get; set; }

            [JsonProperty("attribute2")] public string Attribute2 { get; set; }

            [JsonProperty("attribute3")] public string Attribute3 { get; set; }

            [JsonProperty("type1")] public string Type1 { get; set; }

            [JsonProperty("type2")] public string Type2 { get; set; }

            [JsonProperty("type3")] public string Type3 { get; set; }
        }
    }
}

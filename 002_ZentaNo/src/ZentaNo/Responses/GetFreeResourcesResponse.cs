/*
 * Maps a free-resources reply onto typed objects for Newtonsoft.Json. The payload array holds one
 * entry per item, and each entry carries an info text, a service name and a nested allowance
 * record. Every allowance field is a string, amounts included. Numeric JSON values therefore bind
 * as their text, and no unit or number parsing happens here.
 */
using System;

using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetFreeResourcesResponse : BaseResponse
    {
        /// <summary>
        /// A missing key or a JSON null leaves this null, and an empty JSON array gives zero
        /// entries, so callers need both checks.
        /// </summary>
        [JsonProperty("payload")]
        public GetFreeResourcesResponsePayload[] Payload { get; set; }

        public class GetFreeResourcesResponsePayload
        {
            [JsonProperty("info")]
            public string Info { get; set; }
            [JsonProperty("service")]
            public string Service { get; set; }
            [JsonProperty("subscriberFreeResource")]
            public SubscriberFreeResource SubscriberFreeResource { get; set; }
        }
        
        public class SubscriberFreeResource
        {
            [JsonProperty("endBillCycle")]
            public string EndBillCycle { get; set; }
            [JsonProperty("measure")]
            public string Measure { get; set; }
            [JsonProperty("service")]
            public string Service { get; set; }
            [JsonProperty("startBillCycle")]
            public string StartBillCycle { get; set; }
            /// <summary>
            /// Amounts are kept as text, so any comparison or sum needs parsing by the caller
            /// first.
            /// </summary>
            [JsonProperty("totalAmount")]
            public string TotalAmount { get; set; }
            [JsonProperty("totalAmountAndMeasure")]
            public string TotalAmountAndMeasure { get; set; }
            [JsonProperty("type")]
            public string Type { get; set; }
            [JsonProperty("typeName")]
            public string TypeName { get; set; }
            [JsonProperty("usedAmount")]
            public string UsedAmount { get; set; }
            [JsonProperty("usedAmountAndMeasure")]
            public string UsedAmountAndMeasure { get; set; }
        }
    }
}

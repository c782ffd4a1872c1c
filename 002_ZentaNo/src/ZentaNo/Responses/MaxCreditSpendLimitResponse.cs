/*
 * Binds a reply whose payload is a JSON array of per-service entries, each with an id, a version
 * string and an integer maximum credit limit.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class MaxCreditSpendLimitResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public List<MaxCreditSpendLimitDetail> Payload { get; set; }

        public class MaxCreditSpendLimitDetail
        {
            [JsonProperty("serviceId")]
            public string ServiceId { get; set; }
            /// <summary>
            /// The key version maps to the property Vesion, so keep the attribute if the property
            /// is renamed.
            /// </summary>
            [JsonProperty("version")]
            public string Vesion { get; set; }
            [JsonProperty("maxCreditLimit")]
            public int MaxCreditLimit { get; set; }
        }
    }
}

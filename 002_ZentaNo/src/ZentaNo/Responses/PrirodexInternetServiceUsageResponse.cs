/*
 * Reads internet service usage from a reply. The payload holds a list of access entries, and each
 * entry holds a list of quota records. A quota record gives a service's description, category and
 * status, its in-bundle data and the amount used, the remaining top-up and two optional expiry
 * dates. The nested classes only give the JSON its shape and hold no logic.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    public class PrirodexInternetServiceUsageResponse : BaseResponse
    {
        public class InternetServiceUsagePayload
        {
            [JsonProperty("access")]
            public List<Access> Access { get; set; }
        }

        public class Access
        {
            [JsonProperty("quota")]
            public List<Quota> Quota { get; set; }
        }

        public class Quota
        {
            [JsonProperty("serviceDescription")]
            public string ServiceDescription { get; set; }

            [JsonProperty("serviceCatergory")]
            public string ServiceCatergory { get; set; }

            [JsonProperty("serviceStatus")]
            public string ServiceStatus { get; set; }

            [JsonProperty("inbundleData")]
            public double InbundleData { get; set; }

            [JsonProperty("inbundleDataUsed")]
            public double InbundleDataUsed { get; set; }

            [JsonProperty("remainingTopUp")]
            public double RemainingTopUp { get; set; }

            /// <summary>
            /// Nullable, so a missing or null date stays null instead of becoming
            /// DateTime.MinValue.
            /// </summary>
            [JsonProperty("quotaExpiryDate")]
            public DateTime? QuotaExpiryDate { get; set; }

            [JsonProperty("topUpExpiry")]
            public DateTime? TopUpExpiry { get; set; }
        }

        [JsonProperty("payload")]
        public InternetServiceUsagePayload Payload { get; set; }
    }
}

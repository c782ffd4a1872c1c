/*
 * Usage history reply, nested as payload, then billingUsage, then usageHistoryDetails, with one
 * entry per charge event. Each level is a nullable object or list, so a missing key at any depth
 * leaves null below it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    public class GetBillingUsageHistoryDetailResponse : BaseResponse
    {
        public class BillingUsageHistoryDetailPayload
        {
            [JsonProperty("billingUsage")]
            public BillingUsageHistoryDetail BillingUsage { get; set; }
        }

        public class BillingUsageHistoryDetail
        {
            [JsonProperty("usageHistoryDetails")]
            public List<UsageHistoryDetailModel> UsageHistoryDetails { get; set; }
        }

        /// <summary>
        /// One usage event: when it happened, its charge type, its cost and the amount used.
        /// </summary>
        public class UsageHistoryDetailModel
        {
            [JsonProperty("usageDateTime")]
            public DateTime UsageDateTime { get; set; }

            [JsonProperty("chargeType")]
            public string ChargeType { get; set; }

            [JsonProperty("cost")]
            public double Cost { get; set; }

            [JsonProperty("usageAmount")]
            public double UsageAmount { get; set; }
        }

        /// <summary>
        /// Null when the reply has no payload, so readers must check before going deeper.
        /// </summary>
        [JsonProperty("payload")]
        public BillingUsageHistoryDetailPayload Payload { get; set; }
    }
}

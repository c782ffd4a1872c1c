/*
 * Maps free-resource JSON through a chain of objects: payload, then FreeResourceDetail, which
 * holds two independent lists. The first list groups quota name/value pairs under a performance
 * indicator, and the second gives one usage line per FreeMinuteDetail. Any level can be null when
 * its key is missing, so callers must check each step down the chain.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetFixedVoiceFreeResourcesResponse : BaseResponse
    {
        [JsonProperty("payload")] public FixedVoiceFreeResourcesPayload Payload { get; set; }

        public class FixedVoiceFreeResourcesPayload
        {
            [JsonProperty("freeResourceDetail")] public FreeResourceDetail FreeResourceDetail { get; set; }
        }

        public class FreeResourceDetail
        {
            /// <summary>
            /// Each QuotasDetail groups its own list of QuotaDetail pairs, so reading a quota takes
            /// two nested loops.
            /// </summary>
            [JsonProperty("quotasDetail")] public List<QuotasDetail> QuotasDetail { get; set; }

            [JsonProperty("freeMinutesDetail")] public List<FreeMinuteDetail> FreeMinutesDetail { get; set; }
        }

        public class QuotasDetail
        {
            [JsonProperty("performanceIndicator")] public string PerformanceIndicator { get; set; }

            [JsonProperty("quotaDetails")] public List<QuotaDetail> QuotaDetails { get; set; }
        }

        public class QuotaDetail
        {
            [JsonProperty("name")] public string Name { get; set; }

            /// <summary>
            /// The value is text whatever it represents, so numeric quotas need parsing.
            /// </summary>
            [JsonProperty("value")] public string Value { get; set; }
        }

        public class FreeMinuteDetail
        {
            [JsonProperty("dn")] public string Dn { get; set; }

            [JsonProperty("createdDate")] public string CreatedDate { get; set; }

            [JsonProperty("lastDateFreeMinutesCalculated")]
            public string LastDateFreeMinutesCalculated { get; set; }

            /// <summary>
            /// AllowedTotal and UsedTotal are doubles, so fractional amounts are kept; a missing
            /// key leaves 0.
            /// </summary>
            [JsonProperty("allowedTotal")] public double AllowedTotal { get; set; }

            [JsonProperty("usedTotal")] public double UsedTotal { get; set; }

            [JsonProperty("uom")] public string Uom { get; set; }

            [JsonProperty("pricePlan")] public string PricePlan { get; set; }

            [JsonProperty("featureCode")] public string FeatureCode { get; set; }

            [JsonProperty("pricePlanDescription")] public string PricePlanDescrption { get; set; }

            [JsonProperty("previousMonth")] public string PrevousMonth { get; set; }

            /// <summary>
            /// Unlike the two totals above, this one is held as a string.
            /// </summary>
            [JsonProperty("limitTotal")] public string LimitTotal { get; set; }
        }
    }
}

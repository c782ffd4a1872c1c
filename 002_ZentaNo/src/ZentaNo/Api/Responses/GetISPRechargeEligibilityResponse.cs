/*
 * Maps recharge-eligibility JSON: payload, then RechargeEligibility, which holds a flag, a
 * category and bundles grouped by type, each group listing concrete Bundle offers. The validity
 * dates are parsed into DateTime during deserialization.
 */
using System;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetISPRechargeEligibilityResponse : BaseResponse
    {
        [JsonProperty("payload")] public GetISPRechargeEligibilityPayload Payload { get; set; }

        public class GetISPRechargeEligibilityPayload
        {
            [JsonProperty("rechargeEligibility")] public RechargeEligibility RechargeEligibility { get; set; }
        }

        public class RechargeEligibility
        {
            /// <summary>
            /// Left false when the key is missing, so an absent flag reads the same as "not
            /// eligible".
            /// </summary>
            [JsonProperty("eligibleForRecharge")] public bool EligibleForRecharge { get; set; }

            [JsonProperty("category")] public string Category { get; set; }

            [JsonProperty("bundles")] public TypeBundle[] Bundles { get; set; }
        }

        public class TypeBundle
        {
            [JsonProperty("bundleType")] public string BundleType { get; set; }

            /// <summary>
            /// The JSON key is the singular "bundle" but holds an array; the attribute maps it to
            /// Bundles.
            /// </summary>
            [JsonProperty("bundle")] public Bundle[] Bundles { get; set; }
        }

        public class Bundle
        {
            [JsonProperty("code")] public string Code { get; set; }

            [JsonProperty("description")] public string Description { get; set; }

            [JsonProperty("volume")] public string Volume { get; set; }

            /// <summary>
            /// An integer amount; a missing key gives 0, and a JSON null fails conversion.
            /// </summary>
            [JsonProperty("priceInCents")] public int PriceInCents { get; set; }

            [JsonProperty("validityStartDate")] public DateTime ValidityStartDate { get; set; }

            [JsonProperty("validityEndDate")] public DateTime ValidityEndDate { get; set; }
        }
    }
}

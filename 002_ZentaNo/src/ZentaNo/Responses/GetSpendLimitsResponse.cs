/*
 * Binds a spend-limits reply. Its payload object gives the permanent, additional, current, used,
 * remaining and future limits as doubles, plus the date on which the future limit applies.
 */
using System;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetSpendLimitsResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public SpendLimitsDetail SpendLimits { get; set; }
    }

    public class SpendLimitsDetail
    {
        /// <summary>
        /// Each limit defaults to 0 when its key is absent, so an absent limit reads the same as a
        /// zero limit.
        /// </summary>
        [JsonProperty("permanentSpendLimit")]
        public double PermanentSpendLimit { get; set; }
        [JsonProperty("additionalSpendLimit")]
        public double AdditionalSpendLimit { get; set; }
        [JsonProperty("currentSpendLimit")]
        public double CurrentSpendLimit { get; set; }
        [JsonProperty("usedSpendLimit")]
        public double UsedSpendLimit { get; set; }
        [JsonProperty("remainingSpendLimit")]
        public double RemainingSpendLimit { get; set; }
        [JsonProperty("futureSpendLimit")]
        public double FutureSpendLimit { get; set; }
        /// <summary>
        /// This DateTime is non-nullable, so a missing key leaves DateTime.MinValue and a JSON null
        /// makes deserialisation throw.
        /// </summary>
        [JsonProperty("futureLimitEffectiveDate")]
        public DateTime FutureLimitEffectiveDate { get; set; }
    }
}

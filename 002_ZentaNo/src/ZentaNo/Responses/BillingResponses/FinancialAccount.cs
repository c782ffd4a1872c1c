/*
 * Billing account with its identifying numbers and EFT reference, plus its account summaries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    public class FinancialAccount
    {
        [JsonProperty("accountNumber")]
        public string AccountNumber { get; set; }

        [JsonProperty("baNumber")]
        public string BaNumber { get; set; }

        [JsonProperty("serviceId")]
        public string ServiceId { get; set; }

        [JsonProperty("eftReference")]
        public string EftReference { get; set; }

        /// <summary>
        /// Stays null when the JSON has no accountSummaries, so callers must check before
        /// iterating.
        /// </summary>
        [JsonProperty("accountSummaries")]
        public List<AccountSummary> AccountSummaries { get; set; }
    }
}

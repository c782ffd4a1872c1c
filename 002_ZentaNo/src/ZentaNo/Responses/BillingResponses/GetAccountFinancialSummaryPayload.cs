/*
 * Wraps the financial account under the "financialAccount" key.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetAccountFinancialSummaryPayload
    {
        [JsonProperty("financialAccount")]
        public FinancialAccount FinancialAccount { get; set; }
    }
}

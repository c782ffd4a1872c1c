/*
 * Base response whose payload holds the account's financial summary.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetAccountFinancialSummaryResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public GetAccountFinancialSummaryPayload Payload { get; set; }
    }
}

/*
 * Base response whose payload is the outstanding AccountBalance.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetAccountOutstandingBalanceResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public AccountBalance Payload { get; set; }
    }
}

/*
 * Reads the shared result fields plus a payload holding the single boolean transferAirtime, which
 * is false when the key is absent.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class CompleteTransferAirtimeResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public TransferAirtimeResult Payload { get; set; }

        public class TransferAirtimeResult
        {
            [JsonProperty("transferAirtime")]
            public bool TransferAirtime { get; set; }
        }
    }
}

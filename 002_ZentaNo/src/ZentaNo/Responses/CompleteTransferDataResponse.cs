/*
 * Reply whose payload type declares no members, so only the BaseResponse fields and whether a
 * payload object is present carry any meaning.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class CompleteTransferDataResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public TransferDataResult Payload
        {
            get;
            set;
        }

        public class TransferDataResult
        {

        }
    }
}

/*
 * Reads the shared result fields and a payload carrying only an MSISDN string from the "msisdn"
 * key.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class CreateONNETSessionResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public CreateONNETSessionPayload Payload { get; set; }

        public class CreateONNETSessionPayload
        {
            [JsonProperty("msisdn")]
            public virtual string MSISDN { get; set; }
        }
    }
}

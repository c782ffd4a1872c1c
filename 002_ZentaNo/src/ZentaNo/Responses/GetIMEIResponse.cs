/*
 * Reads the shared result fields and a payload whose only field is the IMEI string.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetIMEIResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public IMEIPayload Payload { get; set; }

        public class IMEIPayload
        {
            [JsonProperty("imei")]
            public string IMEI { get; set; }
        }
    }
}

/*
 * Reads the shared result fields plus a payload whose "sendOTP" string is exposed as Message.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class InitiateTransferAirtimeResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public OTPMessage Payload { get; set; }

        public class OTPMessage
        {
            [JsonProperty("sendOTP")]
            public string Message { get; set; }
        }
    }
}

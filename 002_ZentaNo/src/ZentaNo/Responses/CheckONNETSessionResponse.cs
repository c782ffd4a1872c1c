/*
 * Maps a response whose payload carries a session token, a security level in raw and friendly
 * form, and a secure host. The payload stays null when the JSON has no "payload" key.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class CheckONNETSessionResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public CheckONNETSessionPayload Payload { get; set; }

        public class CheckONNETSessionPayload
        {
            [JsonProperty("sessionToken")]
            public virtual string SessionToken { get; set; }
            
            [JsonProperty("friendlySecurityLevel")]
            public virtual string FriendlySecurityLevel { get; set; }

            [JsonProperty("securityLevel")]
            public virtual string SecurityLevel { get; set; }

            [JsonProperty("secureHost")]
            public virtual string SecureHost { get; set; }
        }
    }
}

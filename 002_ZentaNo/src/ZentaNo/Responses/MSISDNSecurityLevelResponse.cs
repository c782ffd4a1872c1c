/*
 * Reads the shared result fields plus a payload with the security level in raw and friendly form,
 * the same pair CheckONNETSessionResponse's payload carries.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class MSISDNSecurityLevelResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public MSISDNSecurityLevelPayload Payload
        { 
            get; 
            set; }


        public class MSISDNSecurityLevelPayload
        {
            [JsonProperty("friendlySecurityLevel")]
            public virtual string FriendlySecurityLevel { get; set; }

            [JsonProperty("securityLevel")]
            public virtual string SecurityLevel { get; set; }
        }
    }
}

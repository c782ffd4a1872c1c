/*
 * Reads the shared result fields plus a payload whose "emailaddresses" array becomes Addresses,
 * which is null if the key is missing.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class ForgotCredentialsResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public EmailAddresses Payload
        {
            get;
            set;
        }
    }

    public class EmailAddresses
    {
        [JsonProperty("emailaddresses")]
        public string[] Addresses { get; set; }
    }
}

/*
 * Holds the user token, read from the X-Idaas-Rest-Token-Value key on deserialization.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetUserTokenResponse
    {
        [JsonProperty ("X-Idaas-Rest-Token-Value")]
        public string UserToken {
            get;
            set;
        }


    }
}

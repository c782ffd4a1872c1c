/*
 * Holds the client registration handle, read from the X-Idaas-Rest-Token-Value key on
 * deserialization.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetClientRegistrationHandleResponse
    {
        [JsonProperty ("X-Idaas-Rest-Token-Value")]
        public string ClientRegistrationHandle {
            get;
            set;
        }
    }
}

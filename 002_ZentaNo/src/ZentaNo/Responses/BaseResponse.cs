/*
 * Holds the envelope fields shared by the response types that derive from it: an integer result
 * code, a message code, a message and a customer-facing message.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public abstract class BaseResponse
    {
        [JsonProperty("resultCode")]
        public virtual int ResultCode { get; set; }

        [JsonProperty("resultMessageCode")]
        public virtual string ResultMessageCode { get; set; }

        [JsonProperty("resultMessage")]
        public virtual string ResultMessage { get; set; }

        [JsonProperty("friendlyCustomerMessage")]
        public virtual string FriendlyCustomerMessage { get; set; }
    }
}

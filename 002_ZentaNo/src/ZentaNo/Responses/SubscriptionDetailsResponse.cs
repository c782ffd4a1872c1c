/*
 * Reads a reply whose payload holds a subscription's name and product name; Payload stays null
 * when the reply has no payload field.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class SubscriptionDetailsResponse : BaseResponse
    {
        public class SubscriptionDetailsPayload
        {
            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("productName")]
            public string ProductName { get; set; }
        }

        [JsonProperty("payload")]
        public SubscriptionDetailsPayload Payload { get; set; }
    }
}

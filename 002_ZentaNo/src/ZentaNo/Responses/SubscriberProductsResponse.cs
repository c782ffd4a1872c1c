/*
 * The nested payload type declares no members, so keys inside payload are dropped and only its
 * presence or null is kept.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class SubscriberProductsResponse : BaseResponse
    {
        [JsonProperty(PropertyName = "payload")]
        public subercirber payload { get; set; }
        
        public class subercirber
        {

        }
    }
}

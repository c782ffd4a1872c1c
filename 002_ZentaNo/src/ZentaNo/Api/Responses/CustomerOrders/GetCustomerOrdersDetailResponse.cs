/*
 * Maps customer-order JSON: the "payload" object holds an array of CustomerOrder entries. Every
 * field is text except OrderDate, which Newtonsoft parses into a DateTime during deserialization.
 */
using System;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetCustomerOrdersDetailResponse : BaseResponse
    {
        [JsonProperty("payload")] public CustomerOrderPayload Payload { get; set; }

        public class CustomerOrderPayload
        {
            /// <summary>
            /// Null when "orderDetails" is absent.
            /// </summary>
            [JsonProperty("orderDetails")] public CustomerOrder[] OrderDetails { get; set; }
        }

        public class CustomerOrder
        {
            [JsonProperty("orderNumber")] public string OrderNumber { get; set; }

            [JsonProperty("orderStatus")] public string OrderStatus { get; set; }

            /// <summary>
            /// A missing key leaves DateTime.MinValue; a string that cannot be parsed fails the
            /// whole deserialization.
            /// </summary>
            [JsonProperty("orderDate")] public DateTime OrderDate { get; set; }

            [JsonProperty("offerName")] public string OfferName { get; set; }

            [JsonProperty("translatedOfferName")] public string TranslatedOfferName { get; set; }

            /// <summary>
            /// The key is spelled "serviceID", but the attribute binds it to ServiceId.
            /// </summary>
            [JsonProperty("serviceID")] public string ServiceId { get; set; }

            [JsonProperty("orderMessageIndicator")]
            public string OrderMessageIndicator { get; set; }

            [JsonProperty("friendlyOrderStatus")] public string FriendlyOrderStatus { get; set; }

            [JsonProperty("friendlyOrderMessage")] public string FriendlyOrderMessage { get; set; }
        }
    }
}

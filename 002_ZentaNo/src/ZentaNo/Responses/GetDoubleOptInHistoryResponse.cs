/*
 * Maps the double opt-in history response. Payload.Type holds an array of history items. Each item
 * pairs a partner with a subscriber and a piece of content, along with the amount, frequency,
 * token, subscriber response, status, and the opt-in and opt-out times. Every timestamp stays as
 * the raw JSON string; nothing here parses it.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetDoubleOptInHistoryResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public DoubleOptInHistoryResponse Payload { get; set; }

        public class DoubleOptInHistoryResponse
        {
            /// <summary>
            /// The item list is read from the "type" key; if that key is missing the array is null,
            /// not empty.
            /// </summary>
            [JsonProperty("type")]
            public OptInHistoryItem[] Type { get; set; }
        }

        public class OptInHistoryItem
        {
            [JsonProperty("partnerId")]
            public string PartnerId { get; set; }

            [JsonProperty("partnerMSISDN")]
            public string PartnerMSISDN { get; set; }

            [JsonProperty("partnerName")]
            public string PartnerName { get; set; }

            [JsonProperty("partnerDescription")]
            public string PartnerDescription { get; set; }

            [JsonProperty("subscriberMSISDN")]
            public string SubscriberMSISDN { get; set; }

            /// <summary>
            /// Held as a double even though it is named in cents, so a JSON value of 1500 reads as
            /// 1500.0.
            /// </summary>
            [JsonProperty("amountInCents")]
            public double AmountInCents { get; set; }

            /// <summary>
            /// The content id is numeric here, also a double, unlike the string ids beside it.
            /// </summary>
            [JsonProperty("contentID")]
            public double ContentID { get; set; }

            [JsonProperty("contentType")]
            public string ContentType { get; set; }

            [JsonProperty("contentDescription")]
            public string ContentDescription { get; set; }

            [JsonProperty("contentFrequency")]
            public string ContentFrequency { get; set; }

            /// <summary>
            /// The key ends in DateTime, but the value is kept as an unparsed string; the three
            /// opt-in and opt-out times below work the same way.
            /// </summary>
            [JsonProperty("expiryDateTime")]
            public string ExpiryDate { get; set; }

            [JsonProperty("bearerType")]
            public string BearerType { get; set; }

            /// <summary>
            /// An integer, unlike the string ContentFrequency above.
            /// </summary>
            [JsonProperty("recurringContentFrequency")]
            public int RecurringContentFrequency { get; set; }

            [JsonProperty("transactionID")]
            public string TransactionId { get; set; }

            [JsonProperty("tokenId")]
            public string TokenId { get; set; }

            [JsonProperty("subscriberResponse")]
            public string SubscriberResponse { get; set; }

            [JsonProperty("optInRequestDateTime")]
            public string OptInRequestDate { get; set; }

            [JsonProperty("optInResponseDateTime")]
            public string OptInResponseDate { get; set; }

            [JsonProperty("optOutDateTime")]
            public string OptOutDate { get; set; }

            [JsonProperty("status")]
            public string Status { get; set; }
        }
    }
}

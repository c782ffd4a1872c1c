/*
 * Binds a transferable-resources reply. The payload gives resource balances, lists of products
 * with their denomination options, and the remaining monthly and daily limits as strings. Two
 * keys, demoninationList and demoninations, fill lists of the same element type, so callers may
 * find data under either property.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class QueryTransferableResourcesResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public payload Payload { get; set; }
        public class payload
        {
            [JsonProperty("resourceList")]
            public List<resourceList> resourceList { get; set; }
            /// <summary>
            /// Both lists bind from separate keys into the same element type, and each stays null
            /// unless its own key is present.
            /// </summary>
            [JsonProperty("demoninationList")]
            public List<demoninationList> demoninationList { get; set; }
            [JsonProperty("demoninations")]
            public List<demoninationList> demoninations { get; set; }
            [JsonProperty("remainingMonthlyLimit")]
            public string remainingMonthlyLimit { get; set; }
            [JsonProperty("remainingDailyLimit")]
            public string remainingDailyLimit { get; set; }
        }

        public class resourceList
        {
            [JsonProperty("unitsType")]
            public string UnitsType { get; set; }
            [JsonProperty("unitsTypeName")]
            public string UnitsTypeName { get; set; }
            /// <summary>
            /// The key unitsLeftAmount maps to this differently named property, so only the
            /// attribute links them.
            /// </summary>
            [JsonProperty("unitsLeftAmount")]
            public string UnitsLeftAmountount { get; set; }
        }

        public class demoninationList
        {
            [JsonProperty("productName")]
            public string productName { get; set; }
            [JsonProperty("denominations")]
            public List<denominations> denominations { get; set; }
        }

        public class denominations
        {
            [JsonProperty("desc")]
            public string desc { get; set; }
            /// <summary>
            /// The amount is text, so any arithmetic on it needs parsing first.
            /// </summary>
            [JsonProperty("amount")]
            public string amount { get; set; }
        }
    }
}

/*
 * Maps a list of bundle categories. Each category has display text, icon URLs, a grid position, a
 * product flag and a recursive bundle count. Payload is a list of BundleType rather than a single
 * object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetEligibleBundlesResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public List<BundleType> Payload { get; set; }

        public class BundleType
        {
            [JsonProperty("description")]
            public string Description { get; set; }

            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("moreInfotext")]
            public string MoreInfoText { get; set; }

            [JsonProperty("iconURLs")]
            public List<string> IconUrls { get; set; }

            [JsonProperty("topToBottomLevel")]
            public int TopToBottomLevel { get; set; }

            [JsonProperty("leftToRightOrder")]
            public int LeftToRightOrder { get; set; }

            [JsonProperty("hasProducts")]
            public bool HasProducts { get; set; }

            [JsonProperty("numberOfBundlesRecursive")]
            public int NumberOfBundlesRecursive { get; set; }

            /// <summary>
            /// nodeChildren is typed as object, so Json.NET keeps its structure as raw JSON tokens.
            /// </summary>
            [JsonProperty("nodeChildren")]
            public object NodeChildren { get; set; }

            /// <summary>
            /// BundleTypes and Bundles have no JsonProperty attribute, so they bind only to keys
            /// matching their own names (Json.NET matches case-insensitively) and otherwise stay
            /// null.
            /// </summary>
            public List<BundleType> BundleTypes { get; set; }

            public List<Bundle> Bundles { get; set; }
        }

        public class Bundle
        {
            [JsonProperty("productName")]
            public string ProductName { get; set; }

            [JsonProperty("huaweiRef")]
            public string HuaweiRef { get; set; }

            [JsonProperty("type")]
            public string Type { get; set; }

            [JsonProperty("rank")]
            public int Rank { get; set; }

            /// <summary>
            /// Price is a double, with a ready-made PriceFormatted string beside it for display.
            /// </summary>
            [JsonProperty("price")]
            public double Price { get; set; }

            [JsonProperty("priceFormatted")]
            public string PriceFormatted { get; set; }
        }
    }
}

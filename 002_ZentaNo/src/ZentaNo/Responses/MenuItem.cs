/*
 * Describes one menu entry read from JSON: a title, a value, up to three icon URLs and an order
 * number.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class MenuItem
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("icon1Url")]
        public string Icon1Url { get; set; }

        [JsonProperty("icon2Url")]
        public string Icon2Url { get; set; }

        [JsonProperty("icon3Url")]
        public string Icon3Url { get; set; }

        /// <summary>
        /// Stays 0 when the JSON has no itemOrder field.
        /// </summary>
        [JsonProperty("itemOrder")]
        public int ItemOrder { get; set; }
    }
}

/*
 * Reports the enabled options as a count plus a list of option names. The count is read from JSON
 * separately, and nothing here ties it to the length of the list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class FeasibilityMatrixResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public FeasibilityMatrixPayload Payload { get; set; }

        public class FeasibilityMatrixPayload
        {
            [JsonProperty("numberOfEnabledOptions")]
            public int NumberOfEnabledOptions;

            [JsonProperty("enabledOptions")]
            public List<string> EnabledOptions { get; set; }
        }
    }
}

/*
 * Maps JSON whose "payload" is directly an array of candidate numbers, each with a status and a
 * primary flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetMultiSimPrimaryOptionsResponse : BaseResponse
    {
        [JsonProperty("payload")] public List<MultiSimPrimaryOptions> Payload { get; set; }

        public class MultiSimPrimaryOptions
        {
            [JsonProperty("msisdn")] public string Msisdn { get; set; }

            /// <summary>
            /// Parsed as a boolean, so a missing key leaves false.
            /// </summary>
            [JsonProperty("isPrimary")] public bool IsPrimary { get; set; }

            [JsonProperty("status")] public string Status { get; set; }
        }
    }
}

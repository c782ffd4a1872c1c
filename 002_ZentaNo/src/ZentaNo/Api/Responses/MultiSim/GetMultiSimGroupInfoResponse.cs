/*
 * Maps JSON whose "payload" is directly an array of group members, each with a number, a primary
 * marker and a status.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetMultiSimGroupInfoResponse : BaseResponse
    {
        [JsonProperty("payload")] public List<MultiSimGroupInfo> Payload { get; set; }

        public class MultiSimGroupInfo
        {
            [JsonProperty("msisdn")] public string Msisdn { get; set; }

            /// <summary>
            /// Held as text here, but as bool in GetMultiSimPrimaryOptionsResponse.
            /// </summary>
            [JsonProperty("isPrimary")] public string IsPrimary { get; set; }

            [JsonProperty("status")] public string Status { get; set; }
        }
    }
}

/*
 * Binds a link-account reply whose payload carries a single result string, read as Payload.Result;
 * nothing here interprets its value.
 */
using System;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class LinkAccountResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public LinkAccountPayload Payload { get; set; }

        public class LinkAccountPayload
        {
            [JsonProperty("result")]
            public String Result { get; set; }
        }
    }
}

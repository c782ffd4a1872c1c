/*
 * Accepts any payload shape; Newtonsoft.Json fills it with a primitive, or with a JObject or
 * JArray.
 */
using System;

using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class PurchaseAdvanceResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public Object Payload { get; set; }
    }
}

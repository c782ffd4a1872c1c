/*
 * Binds a reply whose payload is a plain string; an object or array payload makes deserialisation
 * fail.
 */
using System;

using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class RegisterEmergencyTopupResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public String Payload { get; set; }
    }
}

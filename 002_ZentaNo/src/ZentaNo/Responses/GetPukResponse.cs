/*
 * Binds a reply whose payload object carries one puk string, read as Puk.PukNumber; a null payload
 * leaves Puk null.
 */
using System;

using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetPukResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public UserPuk Puk { get; set; }

        public class UserPuk
        {
            [JsonProperty("puk")]
            public String PukNumber {get; set; }
        }
    }
}

/*
 * Holds the token read from the X-Idaas-Rest-Token-Value key; unlike most replies, it does not
 * derive from BaseResponse.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetAccessTokenResponse
    {
        [JsonProperty ("X-Idaas-Rest-Token-Value")]
		public string AccessToken {
			get;
			set;
		}
    }
}

/*
 * Reply whose string payload is read straight into clientReference.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
	public class CreateTicketResponse : BaseResponse
	{
		[JsonProperty("payload")]
        public string clientReference
		{
			get;
			set;
		}
	}
}

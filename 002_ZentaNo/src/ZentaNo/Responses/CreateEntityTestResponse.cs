/*
 * Reply whose payload object carries three strings for a created test: a service-affecting
 * indicator, an interaction status and the test request ID.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class CreateEntityTestResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public TestResult Payload
        {
            get;
            set;
        }

		public class TestResult
		{
			[JsonProperty("serviceAffectingInd")]
			public string ServiceAffectingInd
			{
				get;
				set;
			}

			[JsonProperty("interactionStatus")]
			public string InteractionStatus
			{
				get;
				set;
			}

			[JsonProperty("testRequestID")]
			public string TestRequestID
			{
				get;
				set;
			}
		}
    }
}

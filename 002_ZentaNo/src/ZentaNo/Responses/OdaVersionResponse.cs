/*
 * Version-check reply whose payload reports whether an upgrade is forced, along with the version
 * string, a description and a link read from the url key into IosUrl.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
	public class OdaVersionResponse : BaseResponse
	{
        [JsonProperty("payload")]
        public TestResult Payload
        {
            get;
            set;
        }

        public class TestResult
        {
            /// <summary>
            /// This flag defaults to false when the key is missing, so an absent value never forces
            /// an upgrade.
            /// </summary>
            [JsonProperty("forceUpgrade")]
            public bool ForceUpgrade
            {
                get;
                set;
            }

            [JsonProperty("version")]
            public string Version
            {
                get;
                set;
            }

            [JsonProperty("description")]
            public string Description
            {
                get;
                set;
            }

            [JsonProperty("url")]
            public string IosUrl
            {
                get;
                set;
            }



        }

    }

}

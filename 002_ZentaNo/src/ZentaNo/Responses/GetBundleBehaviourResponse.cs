/*
 * Deserializes a response whose JSON payload object holds one oobOption string, read as
 * Payload.OobOption; the other fields come from the BaseResponse it extends.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetBundleBehaviourResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public BundleBehaviour Payload
        {
            get;
            set;
        }

        public class BundleBehaviour
        {
            [JsonProperty("oobOption")]
            public string OobOption
            {
                get;
                set;
            }
        }
    }
}

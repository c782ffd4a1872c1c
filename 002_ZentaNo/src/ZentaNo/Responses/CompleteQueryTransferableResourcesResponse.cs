/*
 * Reply whose payload holds a single flag, read from the transferAirtime key into TransferData.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class CompleteQueryTransferableResourcesResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public TransferableResourcesResult Payload
        {
            get;
            set;
        }

        public class TransferableResourcesResult
        {
            /// <summary>
            /// When this key is absent, the flag stays false.
            /// </summary>
            [JsonProperty("transferAirtime")]
            public bool TransferData
            {
                get;
                set;
            }

        }
    }
}

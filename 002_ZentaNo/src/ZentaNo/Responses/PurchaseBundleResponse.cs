/*
 * Binds a bundle purchase reply whose payload holds one flag. A missing flag reads as false and a
 * missing payload as null.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class PurchaseBundleResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public BundleAvailablility Payload { get; set; }

        public class BundleAvailablility
        {
            [JsonProperty("isImmediatelyAvailable")]
            public bool IsImmediatelyAvailable { get; set; }
        }
    }
}

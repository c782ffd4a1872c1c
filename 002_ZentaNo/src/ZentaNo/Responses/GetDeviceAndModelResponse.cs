/*
 * Maps a two-level payload in which payload.deviceInfo holds make and model strings. Callers reach
 * them as Payload.DeviceInfo.Model and must allow for either level being null when a key is
 * missing.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetDeviceAndModelResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public DeviceAndModelPayload Payload { get; set; }

        public class DeviceAndModelPayload
        {
            [JsonProperty("deviceInfo")]
            public DeviceInfo DeviceInfo { get; set; }
        }

        public class DeviceInfo
        {
            [JsonProperty("model")]
            public string Model { get; set; }

            [JsonProperty("make")]
            public string Make { get; set; }
        }
    }
}

/*
 * Maps the profile response as Payload.User, nested two classes deep. The user holds name,
 * username, ID number and ID type, plus four boolean flags. Missing boolean keys read as false,
 * and a missing payload or user key leaves that level null.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class MyProfileResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public MyProfile Payload { get; set; }

        public class MyProfile
        {
            [JsonProperty("user")]
            public MyProfileUser User { get; set; }

            public class MyProfileUser
            {
                [JsonProperty("firstname")]
                public string FirstName { get; set; }

                [JsonProperty("idNumber")]
                public string IdNumber { get; set; }

                [JsonProperty("idType")]
                public string IdType { get; set; }

                [JsonProperty("lastname")]
                public string LastName { get; set; }

                [JsonProperty("username")]
                public string UserName { get; set; }

                /// <summary>
                /// These four flags are plain bools, so an absent key and an explicit false look
                /// the same.
                /// </summary>
                [JsonProperty("supervisorInitiated")]
                public bool SupervisorInitiated { get; set; }

                [JsonProperty("notifications")]
                public bool Notifications { get; set; }

                [JsonProperty("tc")]
                public bool TC { get; set; }

                [JsonProperty("canChangeIDNumber")]
                public bool CanChangeIDNumber { get; set; }
            }
        }
    }
}

/*
 * Reply that nests two levels deep: payload holds one object under createTicketInteraction, so
 * callers reach the data through Payload.CreateTicketInteraction.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class CreateTicketInteractionResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public CreateTicketInteractionPayload Payload
        {
            get;
            set;
        }
    }

    public class CreateTicketInteractionPayload
    {
        [JsonProperty("createTicketInteraction")]
        public CreateTicketInteraction CreateTicketInteraction
        {
            get;
            set;
        }
    }
}

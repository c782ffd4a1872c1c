/*
 * Carries the three reference strings of a ticket interaction, each mapped by Json.NET to its
 * camel-case JSON name.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses

{
    public class CreateTicketInteraction
    {
       

        [JsonProperty("clientReference")]
        public string ClientReferecne { get; set; }
        [JsonProperty("externalReference")]
        public string ExternalReference { get; set; }

        [JsonProperty("destinationReference")]
        public string DestinationReference { get; set; }
    }
}

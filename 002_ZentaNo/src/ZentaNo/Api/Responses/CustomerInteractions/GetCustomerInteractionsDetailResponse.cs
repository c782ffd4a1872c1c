/*
 * Maps customer-interaction JSON: the "payload" object wraps a list of CustomerInteraction
 * records, each describing a single interaction with its service, entity, timing and contact
 * fields. Newtonsoft binds properties by their JsonProperty keys. Unlike most string fields, the
 * three DateTime properties are parsed during deserialization, so a date string Newtonsoft cannot
 * convert makes the whole read fail. A missing date key leaves DateTime.MinValue rather than null,
 * so callers cannot tell an absent date from that value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetCustomerInteractionsDetailResponse : BaseResponse
    {
        [JsonProperty("payload")] public CustomerInteractionPayload Payload { get; set; }

        public class CustomerInteractionPayload
        {
            /// <summary>
            /// Null when "customerInteractions" is absent, and empty for an empty JSON array.
            /// </summary>
            [JsonProperty("customerInteractions")] public List<CustomerInteraction> CustomerInteractions { get; set; }
        }

        public class CustomerInteraction
        {
            [JsonProperty("bar")] public string Bar { get; set; }

            [JsonProperty("accountID")] public string AccountID { get; set; }

            [JsonProperty("apId")] public string ApId { get; set; }

            [JsonProperty("catalogueId")] public string CatalogueId { get; set; }

            [JsonProperty("code")] public string Code { get; set; }

            [JsonProperty("name")] public string Name { get; set; }

            [JsonProperty("versionId")] public string VersionId { get; set; }

            [JsonProperty("serviceId")] public string ServiceId { get; set; }

            [JsonProperty("serviceType")] public string ServiceType { get; set; }

            [JsonProperty("entityType")] public string EntityType { get; set; }

            [JsonProperty("subType")] public string SubType { get; set; }

            /// <summary>
            /// EndDate and the later EndDateTime are bound to separate keys and filled
            /// independently; neither one is derived from the other.
            /// </summary>
            [JsonProperty("endDate")] public DateTime EndDate { get; set; }

            [JsonProperty("state")] public string State { get; set; }

            [JsonProperty("status")] public string Status { get; set; }

            /// <summary>
            /// Untyped, so the attribute block arrives as whatever JSON token was sent.
            /// </summary>
            [JsonProperty("flexibleAttributes")] public object FlexibleAttributes { get; set; }

            [JsonProperty("direction")] public string Direction { get; set; }

            [JsonProperty("startDateTime")] public DateTime StartDateTime { get; set; }

            [JsonProperty("endDateTime")] public DateTime EndDateTime { get; set; }

            [JsonProperty("type")] public string Type { get; set; }

            [JsonProperty("interactionTitle")] public string InteractionTitle { get; set; }

            [JsonProperty("interactionSubTitle")] public string InteractionSubTitle { get; set; }

            [JsonProperty("notes")] public string Notes { get; set; }

            /// <summary>
            /// Typed as object, so a string, null or a structured value are all accepted as they
            /// arrive.
            /// </summary>
            [JsonProperty("userName")] public object UserName { get; set; }

            [JsonProperty("channel")] public string Channel { get; set; }

            [JsonProperty("destinationSystem")] public string DestinationSystem { get; set; }

            [JsonProperty("aNumber")] public string ANumber { get; set; }
        }
    }
}

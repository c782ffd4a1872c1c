/*
 * Shapes the reply to a customer appointment request. The payload wraps one appointment response,
 * which holds a list of available slots and a single query result. Both the slot and the query
 * types carry a date, a band and start and end times as separate fields. Dates are parsed to
 * DateTime, while the times are left as strings.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class ManageCustomerAppointmentResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public CustomerAppointmentResult Payload { get; set; }

        public class CustomerAppointmentResult
        {
            [JsonProperty("customerAppointmentResponse")]
            public CustomerAppointment CustomerAppointmentResponse { get; set; }
        }

        public class CustomerAppointment
        {
            /// <summary>
            /// This is null, not empty, when the key is absent, so code that iterates the slots
            /// needs a null check.
            /// </summary>
            [JsonProperty("availableSlot")]
            public List<AvailableslotResult> AvailableSlot {get;set;}
            [JsonProperty("queryResponse")]
            public QueryResponseResult  QueryResponse{get;set;}	
        }

        public class AvailableslotResult
        {
            [JsonProperty("date")]
            public DateTime Date{get;set;}
            [JsonProperty("band")]
            public string Band{get;set;}
            /// <summary>
            /// These are ints, so a missing key yields 0.
            /// </summary>
            [JsonProperty("total")]
            public int Total{get;set;}
            [JsonProperty("available")]
            public int Available{get;set;}
            [JsonProperty("message")]
            public string Message{get;set;}
            [JsonProperty("startTime")]
            public string StartTime{get;set;}
            [JsonProperty("endTime")]
            public string EndTime{get;set;}
        }

        public class QueryResponseResult
        {
            /// <summary>
            /// ChangeAllowed defaults to false when the key is absent.
            /// </summary>
            [JsonProperty("changeAllowed")]
            public bool ChangeAllowed{get;set;}
            [JsonProperty("band")]
            public string Band{get;set;}
            /// <summary>
            /// Date here and in the slots is non-nullable. A JSON null throws during
            /// deserialisation, and an absent key leaves DateTime.MinValue.
            /// </summary>
            [JsonProperty("date")]
            public DateTime Date{get;set;}
            [JsonProperty("scheduleStatus")]
            public string ScheduleStatus{get;set;}
            /// <summary>
            /// Message is typed object here but string in the slot type. This one therefore accepts
            /// any JSON shape and may arrive as a JObject or JArray.
            /// </summary>
            [JsonProperty("message")]
            public object Message{get;set;}
            [JsonProperty("startTime")]
            public string StartTime{get;set;}
            [JsonProperty("endTime")]
            public string EndTime{get;set;}
        }
    }
}

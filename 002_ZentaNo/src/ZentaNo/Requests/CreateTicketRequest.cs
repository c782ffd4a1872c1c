/*
 * Builds a ticket body in which every value is a string. The constructor fills fixed values for
 * type, routing, priority and status, and copies in only what the caller passes.
 */
namespace ZentaNo.Requests
{
    public class CreateTicketRequest
    {
        public string tickettype { get; set; }//:"Request Case",

        public string ticketsubtype { get; set; }//:"Request",

        public string targetsystem { get; set; }//:"CRM",

        public string priority { get; set; }//:"1",

        public string urgency { get; set; }//:"1",

        public string severity { get; set; }//:"1",

        public string escalationindicator { get; set; }//:"False",

        public string isdirectroutingrequired { get; set; }//:"0",

        public string bulkfaultindicator { get; set; }//:"0",

        public string ticketstatus { get; set; }//:"NEW",

        public string affectedentityalias { get; set; }

        public string affectedentityid { get; set; }

        public string affectedentitytype { get; set; }//"ServiceID",

        public string description { get; set; }

        public string symptom { get; set; }//"BillingDispute",

        public string probablerootcause { get; set; }//:"Unknown",

        public string mobile { get; set; }

        public string contacttype { get; set; }//: "TicketPrimary",

        public string emailaddress { get; set; }

        public string sender { get; set; }//": "MAD"
        
        /// <summary>
        /// Private string fields reused for priority, urgency and severity ("1") and for the two
        /// indicator flags ("0"); escalationindicator instead gets the text "False".
        /// </summary>
        string one = "1";
        string zero = "0";

        /// <summary>
        /// serviceID fills both affectedentityalias and affectedentityid, while mobile, email and
        /// desciptions each go to their own field. Nothing is validated, so null inputs pass
        /// straight through.
        /// </summary>
        public CreateTicketRequest(string serviceID, string mobile, string email, string desciptions)
        {

            tickettype = "Request Case";

            ticketsubtype = "Request";

            targetsystem = "CRM";

            priority = one;

            urgency = one;

            severity = one;

            escalationindicator = "False";

            isdirectroutingrequired = zero;

            bulkfaultindicator = zero;

            ticketstatus = "NEW";

            affectedentityalias = serviceID;

            affectedentityid = serviceID;

            affectedentitytype = "ServiceID";
            
            description = desciptions;

            // The symptom is the same fixed value for every ticket this constructor builds.
            symptom = "BillingDispute";

            probablerootcause = "Unknown";

            this.mobile = mobile;

            contacttype = "TicketPrimary";

            emailaddress = email;

            sender = "MAD";

            
        }
    }
}

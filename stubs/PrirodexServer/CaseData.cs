// Stand-in for the Prirodex backend's case and order records (CRM cases and tickets, fulfilment orders): the shape
// of data.json's "cases" and "orders", and the numbers the backend gives a new case or ticket.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrirodexServer
{
    public partial class ServerData
    {
        public List<CaseRecord> Cases { get; set; } = new List<CaseRecord>();
        public List<OrderRecord> Orders { get; set; } = new List<OrderRecord>();
    }

    // A case (or ticket) logged for a CRM contact; ServiceNumber is the service it is about, when it is about one.
    // CaseInd tells a case ("case"), a ticket ("ticket") and a fault ("fault") apart.
    public class CaseRecord
    {
        public string CaseReference { get; set; }
        public string CaseInd { get; set; } = "case";
        public string CrmContactId { get; set; }
        public string Title { get; set; }
        public string Type1 { get; set; }
        public string Type2 { get; set; }
        public string Type3 { get; set; }
        public string Status { get; set; } = "Logged";
        public string FriendlyStatus { get; set; }
        public string Source { get; set; }
        public string ServiceNumber { get; set; }
        public string ContactNumber { get; set; }
        public string Email { get; set; }
        public DateTime Created { get; set; }
        public DateTime? Cleared { get; set; }
        public List<string> LogNotes { get; set; } = new List<string>();
    }

    // An order of an ID number's owner, with the status the tracking screens show.
    public class OrderRecord
    {
        public string OrderNumber { get; set; }
        public string IdNumber { get; set; }
        public string Status { get; set; }
        public DateTime OrderDate { get; set; }
        public string OfferName { get; set; }
        public string ServiceId { get; set; }
        public string FriendlyStatus { get; set; }
        public string FriendlyMessage { get; set; }
    }

    public partial class ServerState
    {
        // Keeps a new case or ticket under the next number of its kind (CAS-..., TKT-...).
        public CaseRecord AddCase(CaseRecord record, string prefix)
        {
            var next = Data.Cases.Where(c => c.CaseReference?.StartsWith(prefix + "-") == true)
                .Select(c => int.TryParse(c.CaseReference.Substring(prefix.Length + 1), out var n) ? n : 0)
                .DefaultIfEmpty(100000).Max() + 1;
            record.CaseReference = prefix + "-" + next;
            record.Created = DateTime.Now;
            Data.Cases.Add(record);
            Console.WriteLine($"Case {record.CaseReference} logged for {record.CrmContactId}: {record.Title}");
            return record;
        }
    }
}

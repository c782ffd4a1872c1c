// Stand-in for the Prirodex backend's CRM customer interactions (the messages the app's inbox shows): the shape of
// data.json's "interactions". Each is dated a number of days before the server started, so the app's 12-month window
// keeps finding the same ones.
using System;
using System.Collections.Generic;

namespace PrirodexServer
{
    public partial class ServerData
    {
        public List<InteractionRecord> Interactions { get; set; } = new List<InteractionRecord>();
    }

    // A CRM interaction with a customer (by its CRM customer id): a letter, SMS or note the customer was sent.
    public class InteractionRecord
    {
        public string CrmCustomerId { get; set; }
        public int DaysAgo { get; set; }
        public string Type { get; set; }
        public string Channel { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string Notes { get; set; }
        public string ServiceId { get; set; }

        public DateTime Start(DateTime today) => today.AddDays(-DaysAgo).AddHours(9).AddMinutes(DaysAgo % 60);
    }
}

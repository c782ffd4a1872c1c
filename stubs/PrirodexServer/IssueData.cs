// Stand-in for the Prirodex backend's fault-management records: the state of each line as the network sees
// it (area, registration and signal of a mobile line, sync and noise of a fixed line, a bar for unpaid bills), the
// network outages of an area, the line tests each kind of product has, the symptoms a fault can be logged with, and,
// in the server's state, the line tests started. A logged fault is kept as a case (CaseData.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrirodexServer
{
    public partial class ServerData
    {
        public List<LineState> Lines { get; set; } = new List<LineState>();
        public List<Outage> Outages { get; set; } = new List<Outage>();
        // By service description (the kind of product, as getServiceEntitlement names it: Mobile, Fixed Voice).
        public Dictionary<string, List<LineTestKind>> LineTests { get; set; } = new Dictionary<string, List<LineTestKind>>();
        public Dictionary<string, List<FaultSymptom>> FaultSymptoms { get; set; } = new Dictionary<string, List<FaultSymptom>>();
    }

    public class LineState
    {
        public string ServiceNumber { get; set; }
        public string Area { get; set; }
        public bool NetworkRegistered { get; set; } = true;
        public int SignalDbm { get; set; }
        public string SyncState { get; set; }
        public decimal NoiseMarginDb { get; set; }
        // Barred for unpaid bills: no fault can be logged on it until they are paid.
        public bool BillingBarred { get; set; }
    }

    // A network outage affecting every line in an area.
    public class Outage
    {
        public string Reference { get; set; }
        public string FaultType { get; set; }
        public string FaultCode { get; set; }
        public string Description { get; set; }
        public string Area { get; set; }
        public DateTime Registered { get; set; }
        public DateTime EstimatedRepair { get; set; }
    }

    // A test a line can be put through; Check names what of the line's state it reads (registration, signal, sync,
    // noise). ExecutionTime is in seconds.
    public class LineTestKind
    {
        public string TestType { get; set; }
        public string TestSummary { get; set; }
        public string TestDescription { get; set; }
        public string Check { get; set; }
        public int ExecutionTime { get; set; }
    }

    public class FaultSymptom
    {
        public int Id { get; set; }
        public string Type1 { get; set; }
        public string Type2 { get; set; }
        public string Type3 { get; set; }
        public string Attribute1 { get; set; }
        public string Attribute2 { get; set; }
        public string Attribute3 { get; set; }
    }

    public class LineTestRun
    {
        public string TestRequestId { get; set; }
        public string ServiceNumber { get; set; }
        public string TestType { get; set; }
        public DateTime Started { get; set; }
    }

    public partial class ServerState
    {
        public List<LineTestRun> LineTestRuns { get; } = new List<LineTestRun>();

        // The service with that number, with the account it is on; null when no subscriber has it.
        public (Account Account, Service Service)? FaultLine(string number) =>
            Data.Subscribers.SelectMany(s => s.Accounts).SelectMany(a => a.Services.Select(s => (Account: a, Service: s)))
                .Where(x => x.Service.ServiceNumber == number?.Trim()).Cast<(Account, Service)?>().FirstOrDefault();

        public LineState LineStateOf(string number) =>
            Data.Lines.FirstOrDefault(l => l.ServiceNumber == number) ?? new LineState { ServiceNumber = number };
    }
}

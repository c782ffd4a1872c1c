// Stand-in for the Prirodex backend's records behind the Command Centre's manage and subscription items:
// for each mobile number its spend limits, out-of-bundle behaviour, SIM PUK, device (IMEI, make, model), content
// subscriptions (double opt-in) and multi-SIM group; and the addresses the GIS coverage service and the map search know.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrirodexServer
{
    public partial class ServerData
    {
        // Keyed by service number (MSISDN).
        public Dictionary<string, ManagedLine> ManagedLines { get; set; } = new Dictionary<string, ManagedLine>();
        public List<CoverageAddress> CoverageAddresses { get; set; } = new List<CoverageAddress>();
    }

    public class ManagedLine
    {
        public decimal PermanentSpendLimit { get; set; }
        public decimal AdditionalSpendLimit { get; set; }
        public decimal UsedSpendLimit { get; set; }
        // REDIRECT (to the out-of-bundle page) or NOREDIRECT (carry on at out-of-bundle rates).
        public string OutOfBundle { get; set; } = "REDIRECT";
        public string Puk { get; set; }
        public string Imei { get; set; }
        public string DeviceMake { get; set; }
        public string DeviceModel { get; set; }
        // The product's roaming option as getProduct gives it: Yes_Roaming or No_Roaming; null: not known.
        public string Roaming { get; set; }
        public List<ContentSubscription> ContentSubscriptions { get; set; } = new List<ContentSubscription>();
        // The SIMs that share this number's bundles; null: not a multi-SIM contract.
        public MultiSimGroup MultiSim { get; set; }
    }

    // A partner's content service the subscriber is asked to confirm (double opt-in). Status: Pending (awaiting the
    // subscriber's answer), Active (accepted), Rejected, Cancelled (opted out).
    public class ContentSubscription
    {
        public string TransactionId { get; set; }
        public string TokenId { get; set; }
        public string PartnerId { get; set; }
        public string PartnerMsisdn { get; set; }
        public string PartnerName { get; set; }
        public string PartnerDescription { get; set; }
        public int ContentId { get; set; }
        public string ContentType { get; set; }
        public string ContentDescription { get; set; }
        public string ContentFrequency { get; set; }
        public decimal AmountInCents { get; set; }
        public string BearerType { get; set; }
        public string OptInRequestDateTime { get; set; }
        public string OptInResponseDateTime { get; set; }
        public string OptOutDateTime { get; set; }
        public string SubscriberResponse { get; set; }
        public string Status { get; set; }
    }

    public class MultiSimGroup
    {
        public string Primary { get; set; }
        public List<MultiSimCard> Sims { get; set; } = new List<MultiSimCard>();
    }

    public class MultiSimCard
    {
        public string Msisdn { get; set; }
        public string Status { get; set; }
    }

    // An address the map search (Google stand-in) and the GIS coverage service know, with what the network offers there
    // ("Yes"/"No"). An address without coverage has Covered false: the GIS has no record of it.
    public class CoverageAddress
    {
        public string Address { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public string Amid { get; set; }
        public bool Covered { get; set; }
        public string Tm3g { get; set; } = "No";
        public string Tmlte { get; set; } = "No";
        public string Tmlteadv { get; set; } = "No";
        public string Ftth { get; set; } = "No";
        public string Vdsl { get; set; } = "No";
        public string Dsl { get; set; } = "No";
        public int ProductSpeed { get; set; }
        public string ProductSpeedUnit { get; set; } = "Mbps";
        public int FibreProductSpeed { get; set; }
        public string FibreProductSpeedUnit { get; set; } = "Mbps";

        // Addresses are matched without regard to case, commas or spacing (the app sends them without commas).
        public static string Key(string address) =>
            string.Join(" ", (address ?? "").Replace(",", " ").Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToLowerInvariant();
    }

    public partial class ServerState
    {
        // The logged-in subscriber's own line with that number and its managed records; null when not the subscriber's.
        public ManagedLine OwnLine(Subscriber subscriber, string msisdn, out Service service)
        {
            service = subscriber.Accounts.SelectMany(a => a.Services).FirstOrDefault(s => s.ServiceNumber == msisdn?.Trim());
            if (service == null)
                return null;
            if (!Data.ManagedLines.TryGetValue(service.ServiceNumber, out var line))
                Data.ManagedLines[service.ServiceNumber] = line = new ManagedLine();
            return line;
        }

        public CoverageAddress FindAddress(string address) =>
            Data.CoverageAddresses.FirstOrDefault(a => CoverageAddress.Key(a.Address) == CoverageAddress.Key(address));
    }
}

// Stand-in for the Prirodex backend's usage records: for each product, by its service number, what
// it has used this month, its contract period, its ISP access user name and what it used in each of the last months.
// The remaining allowances are the product's Balances; an allowance is what remains plus what has been used.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrirodexServer
{
    public partial class ServerData
    {
        public Dictionary<string, ProductUsage> ProductUsage { get; set; } = new Dictionary<string, ProductUsage>();
    }

    public class ProductUsage
    {
        public decimal DataUsedMB { get; set; }
        public int SmsUsed { get; set; }
        public int VoiceUsedMinutes { get; set; }
        // The contract's first day (yyyy-MM-dd) and length; none for a product without a contract.
        public string ContractStart { get; set; }
        public int ContractMonths { get; set; }
        public string AccessUserName { get; set; }
        // What was used in each earlier month: the first entry is last month, the next the month before, and so on.
        public List<MonthUsage> History { get; set; } = new List<MonthUsage>();
    }

    public class MonthUsage
    {
        public decimal DataMB { get; set; }
        public int Sms { get; set; }
        public int VoiceMinutes { get; set; }
    }

    public partial class ServerState
    {
        public ProductUsage UsageOf(string serviceNumber) =>
            serviceNumber != null && Data.ProductUsage.TryGetValue(serviceNumber, out var usage) ? usage : new ProductUsage();

        // The subscriber's own product with that number or product id, with its account; null when it is not theirs.
        public static (Account Account, Service Service) Owned(Subscriber subscriber, Func<Service, bool> match) =>
            subscriber.Accounts.SelectMany(a => a.Services.Select(s => (a, s))).FirstOrDefault(x => match(x.s));

        // A product of any subscriber, by its number (the phone the network knows, on-net without login).
        public (Account Account, Service Service) AnyService(string serviceNumber) =>
            Data.Subscribers.Select(s => Owned(s, x => x.ServiceNumber == serviceNumber)).FirstOrDefault(x => x.Service != null);
    }
}

// Stand-in for the Prirodex backend's Command Centre records: which self-service options each
// kind of product has (the feasibility matrix), the bundles a product may buy (the bundle catalogue), the ISP
// recharge bundles, the airtime vouchers, and what the state keeps per number (OTPs of airtime transfers, advances).
using System;
using System.Collections.Generic;

namespace PrirodexServer
{
    public partial class ServerData
    {
        // The Command Centre options enabled for a product, keyed "productTypeIndicator:planType" (e.g. "M:Prepaid").
        public Dictionary<string, List<string>> Feasibility { get; set; } = new Dictionary<string, List<string>>();
        public List<BundleCategory> BundleCatalogue { get; set; } = new List<BundleCategory>();
        public List<IspBundleCategory> IspBundles { get; set; } = new List<IspBundleCategory>();
        public List<Voucher> Vouchers { get; set; } = new List<Voucher>();
        public List<TransferableResource> TransferableResources { get; set; } = new List<TransferableResource>();
        public AdvanceOffers AdvanceOffers { get; set; } = new AdvanceOffers();
    }

    // What a prepaid number may take as an airtime or data advance ("emergency top-up"), for the plan types
    // named, and the fee added to what is owed.
    public class AdvanceOffers
    {
        public List<string> PlanTypes { get; set; } = new List<string>();
        public decimal FeePercent { get; set; }
        public List<AdvanceOffer> Airtime { get; set; } = new List<AdvanceOffer>();
        public List<AdvanceOffer> Data { get; set; } = new List<AdvanceOffer>();
    }

    public class AdvanceOffer
    {
        public string BundleName { get; set; }
        public string BundleSize { get; set; }
        public string Period { get; set; }
        public decimal Amount { get; set; }
        public decimal DataMB { get; set; }
    }

    // An advance a number took: what it was, its fee and what is still owed.
    public class AdvanceLoan
    {
        public string TransactionId { get; set; }
        public int Type { get; set; }
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
        public decimal Fee { get; set; }
        public decimal Paid { get; set; }
    }

    // A kind of allowance one mobile number may give another: its code, name, the balance it comes from
    // ("data" in MB or "sms") and the amounts that can be given, with their unit.
    public class TransferableResource
    {
        public string UnitsType { get; set; }
        public string Name { get; set; }
        public string Balance { get; set; }
        public string Unit { get; set; }
        public List<int> Denominations { get; set; } = new List<int>();
    }

    // An airtime or data voucher: its PIN, what it adds, and the number it was loaded on once redeemed.
    public class Voucher
    {
        public string Pin { get; set; }
        public decimal Airtime { get; set; }
        public decimal DataMB { get; set; }
        public string RedeemedBy { get; set; }
    }

    // A kind of bundle the Command Centre lists (its Description is the menu's value, e.g. ^databundles), for the
    // product types and plan types named; its bundles are either in groups (Daily, Monthly) or listed directly.
    public class BundleCategory
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string MoreInfoText { get; set; }
        public List<string> ProductTypes { get; set; } = new List<string>();
        public List<string> PlanTypes { get; set; } = new List<string>();
        public List<BundleGroup> Groups { get; set; } = new List<BundleGroup>();
        public List<BundleOffer> Bundles { get; set; } = new List<BundleOffer>();
    }

    public class BundleGroup
    {
        public string Name { get; set; }
        public List<BundleOffer> Bundles { get; set; } = new List<BundleOffer>();
    }

    // A bundle on sale: its reference, price in rand and what it adds to the product (data in MB, SMSs, minutes).
    public class BundleOffer
    {
        public string ProductName { get; set; }
        public string HuaweiRef { get; set; }
        public string Type { get; set; }
        public decimal Price { get; set; }
        public decimal DataMB { get; set; }
        public int Sms { get; set; }
        public int VoiceMinutes { get; set; }
    }

    public class IspBundleCategory
    {
        public string BundleType { get; set; }
        public List<IspBundle> Bundles { get; set; } = new List<IspBundle>();
    }

    public class IspBundle
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public string Volume { get; set; }
        public int PriceInCents { get; set; }
        public int ValidDays { get; set; } = 30;
    }

    public partial class Service
    {
        // The ISP account's access user name (ISP products), which the recharge eligibility is asked with.
        public string IspAccessUserName { get; set; }

        // The airtime and data advances the number took.
        public List<AdvanceLoan> Advances { get; set; } = new List<AdvanceLoan>();
    }

    public partial class ServerState
    {
        // Airtime transfers waiting for the donor's OTP, by the requesting user.
        public Dictionary<string, AirtimeTransfer> PendingAirtimeTransfers { get; } = new Dictionary<string, AirtimeTransfer>(StringComparer.OrdinalIgnoreCase);
    }

    public class AirtimeTransfer
    {
        public Service Donor { get; set; }
        public Service Recipient { get; set; }
        public decimal Amount { get; set; }
    }
}

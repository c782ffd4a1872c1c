// Stand-in for the Prirodex backend's records: the shape of data.json (the seed of the server's state) - app
// versions, the network the phone is on, the slide-out menus, and the subscribers with their profile, accounts,
// services and balances.
using System.Collections.Generic;

namespace PrirodexServer
{
    public partial class ServerData
    {
        public List<AppVersion> AppVersions { get; set; } = new List<AppVersion>();
        public Network Network { get; set; } = new Network();
        public Dictionary<string, List<MenuEntry>> Menus { get; set; } = new Dictionary<string, List<MenuEntry>>();
        public List<Subscriber> Subscribers { get; set; } = new List<Subscriber>();
    }

    // The newest app version for an operating system (the app's "os" value, e.g. "Android").
    public class AppVersion
    {
        public string Os { get; set; }
        public string Version { get; set; }
        public bool ForceUpgrade { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
    }

    // What the operator's network knows of the phone: the MSISDN it is on-net as (null: off-net, e.g. on Wi-Fi)
    // and the host of the secure on-net services.
    public partial class Network
    {
        public string OnnetMsisdn { get; set; }
        public string SecureHost { get; set; } = "onnetsecure.portal.example";
    }

    // An entry of a slide-out menu, kept per app name (prirodex-post-login, prirodex-onnet-post-login,
    // prirodex-pre-login). Value is what the app's menu opens: ^topup, ^mybill, ^vouchers, ^coverage, ^login,
    // ^viewusage, ^stores, ^shop, ^gethelp, or a web address. The icons are for screen scales 1, 2 and 3.
    public class MenuEntry
    {
        public string Title { get; set; }
        public string Value { get; set; }
        public string Icon1Url { get; set; }
        public string Icon2Url { get; set; }
        public string Icon3Url { get; set; }
        public int ItemOrder { get; set; }
    }

    public partial class Subscriber
    {
        public long UserId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string IdType { get; set; }
        public string IdNumber { get; set; }
        public string ContactNumber { get; set; }
        public bool Notifications { get; set; }
        public bool Tc { get; set; }
        public string CrmContactId { get; set; }
        public string CrmCustomerId { get; set; }
        public bool Locked { get; set; }
        public List<Account> Accounts { get; set; } = new List<Account>();
    }

    public partial class Account
    {
        public string BanNumber { get; set; }
        public string BanName { get; set; }
        public string CrmFinancialAccountId { get; set; }
        public string CustomerType { get; set; }
        public string CustomerSubType { get; set; }
        public string DomainIndicator { get; set; }
        public string PayType { get; set; }
        public string Status { get; set; }
        public string Role { get; set; }
        public string Source { get; set; }
        public string FriendlyName { get; set; }
        public bool Hidden { get; set; }
        public List<Service> Services { get; set; } = new List<Service>();
    }

    // A product on an account: a mobile number (M), fixed line (F), fixed-line look-alike (FL) or ISP (I).
    public partial class Service
    {
        public string ServiceId { get; set; }
        public string ServiceNumber { get; set; }
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductTypeIndicator { get; set; }
        public string PlanType { get; set; }
        public string Offer { get; set; }
        public string FriendlyName { get; set; }
        public string Status { get; set; }
        public string SecurityLevel { get; set; } = "-1";
        public bool Hidden { get; set; }
        public Balances Balances { get; set; } = new Balances();
    }

    public partial class Balances
    {
        public decimal Airtime { get; set; }
        public decimal DataMB { get; set; }
        public int Sms { get; set; }
        public int VoiceMinutes { get; set; }
    }
}

// Stand-in for the Prirodex backend's records of accounts not yet linked to a profile (data.json's
// "linkableAccounts"): each account with its holder's ID (and, for a business, its registration number), which a
// profile links by proving it knows them (linkAccount).
using System.Collections.Generic;

namespace PrirodexServer
{
    public partial class ServerData
    {
        public List<LinkableAccount> LinkableAccounts { get; set; } = new List<LinkableAccount>();
    }

    public class LinkableAccount
    {
        public string HolderIdType { get; set; }
        public string HolderIdNumber { get; set; }
        public string BusinessRegNumber { get; set; }
        public Account Account { get; set; }
    }
}

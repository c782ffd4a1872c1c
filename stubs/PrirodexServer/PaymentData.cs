// Stand-in for the card payment gateway's setting: whether it approves the card payments it is given (a test's own call
// sets it; unset, every payment is declined).
namespace PrirodexServer
{
    public partial class ServerState
    {
        public bool CardPaymentsApproved { get; set; }
    }
}

/*
 * Plain property bag for linking an account to a user. Nothing is set or checked here, so any
 * field the caller leaves unset stays null.
 */
namespace ZentaNo.Requests
{
    public class LinkAccountRequest
    {
        public string AssociationType { get; set; }

        public string Username { get; set; }

        public string AssociationIdType { get; set; }

        public string AssociationId { get; set; }

        public string Dn { get; set; }

        public string BAN { get; set; }

        public string MSISDN { get; set; }

        public string PrirodexAccountNumber { get; set; }

        public string OTP { get; set; }

        public string BusinessRegNumber { get; set; }

        public string FriendlyName { get; set; }
    }
}

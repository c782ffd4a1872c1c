/*
 * Two plain holders: one for a session token with an MSISDN and its security level in friendly and
 * raw form, and one for the two security level strings alone.
 */
namespace ZentaNo.Models
{
    public class ONNETSession
    {
        public string SessionToken { get; set; }
        public string FriendlySecurityLevel { get; set; }
        public string SecurityLevel { get; set; }
        public string MSISDN { get; set; }
    }

    public class MSISDNSecurityLevel
    {
        public string FriendlySecurityLevel { get; set; }
        public string SecurityLevel { get; set; }
    }
}

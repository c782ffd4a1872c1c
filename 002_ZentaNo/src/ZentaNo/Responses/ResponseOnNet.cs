/*
 * Mirrors the envelope fields plus a security-level payload, but ResponseOnNet's properties are
 * private, while ResponseOnNetPayload exposes its two strings publicly.
 */
namespace ZentaNo.Responses
{
    public class ResponseOnNet
    {
        int resultCode { get; set; }
        string resultMessageCode { get; set; }
        string resultMessage { get; set; }
        string friendlyCustomerMessage { get; set; }
        ResponseOnNetPayload payload { get; set; }
    }

    public class ResponseOnNetPayload
    {
        public string friendlySecurityLevel { get; set; }
        public string securityLevel { get; set; }
    }
}

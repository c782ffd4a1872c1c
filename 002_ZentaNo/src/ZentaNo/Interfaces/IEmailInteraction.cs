/*
 * Sends an email built from address, subject and body strings.
 */
namespace ZentaNo.Interfaces
{
    public interface IEmailInteraction
    {
        void SendEmail(string address, string subject, string body);
    }
}

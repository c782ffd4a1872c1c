/*
 * Eight service identifier kinds, numbered zero to seven in the order declared.
 */
namespace ZentaNo.Enumerations
{
    public enum ServiceId
    {
        AccessUserName,
        EmailLogin,
        UBIAcessUserName,
        PrimaryEmailLogin,
        WebHostingLogin,
        MailingListName,
        DropBoxLogin,
        EmailDomainLogin
    }
}

/*
 * Six service names. Two of them contain underscores, and ToString returns those names exactly as
 * written.
 */
namespace ZentaNo.Enumerations
{
    public enum ServiceName
    {
        Access,
        Email,
        UBI,
        Domain,
        Web_Hosting,
        Mailing_list
    }
}

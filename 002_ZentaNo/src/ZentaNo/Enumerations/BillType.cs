/*
 * Names bill kinds; Unknown is zero, so it is the default value.
 */
namespace ZentaNo.Enumerations
{
    public enum BillType
    {
        Unknown,
        EmailAddress,
        StreetAddress
    }
}

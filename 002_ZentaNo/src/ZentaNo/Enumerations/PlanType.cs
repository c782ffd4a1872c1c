/*
 * Plan kinds. Unknown is zero, followed by Postpaid, Hybrid and Prepaid at one to three.
 */
namespace ZentaNo.Enumerations
{
    public enum PlanType
    {
        Unknown,
        Postpaid,
        Hybrid,
        Prepaid
    }
}

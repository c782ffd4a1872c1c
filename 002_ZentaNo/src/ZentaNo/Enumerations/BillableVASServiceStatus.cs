/*
 * Two statuses, active and inactive, for a billable VAS service.
 */
namespace ZentaNo.Enumerations
{
    public enum BillableVASServiceStatus
    {
        Active,
        Inactive
    }
}

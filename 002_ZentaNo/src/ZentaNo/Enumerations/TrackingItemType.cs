/*
 * Nine tracking item kinds numbered zero to eight, with ProblemTrackingHistory as the default
 * value.
 */
namespace ZentaNo.Enumerations
{
    public enum TrackingItemType
    {
        ProblemTrackingHistory,
        YourOrders,
        Appointments,
        InProgress,
        Completed,
        ReadyForService,
        First,
        MID,
        Survey
    }
}

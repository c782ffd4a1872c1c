namespace ZentaNo.Enumerations
{
    public enum TrackingItemType
    {
        ProblemTrackingHistory,
        YourOrders,
        Appointments
    }
}

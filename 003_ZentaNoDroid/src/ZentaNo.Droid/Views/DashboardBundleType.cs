namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The tabs of the personal dashboard, by index: Data, Voice and SMS, then the hidden tabs of the Wi-Fi bundles.
    /// None (after the last tab) means there is no tab to show.
    /// </summary>
    public enum DashboardBundleType
    {
        Data = 0,
        Voice = 1,
        SMS = 2,
        DataPackageWifi = 3,
        SMSMMS = 4,
        Wifi = 5,
        None = 6
    }
}

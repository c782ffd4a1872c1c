namespace ZentaNo.Enumerations
{
    public enum UsageHistoryType
    {
        Data,
        SMS,
        Wifi,
        Voice,
        None
    }
}

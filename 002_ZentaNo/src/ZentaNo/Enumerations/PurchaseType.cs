namespace ZentaNo.Enumerations
{
    public enum PurchaseType
    {
        PayBill,
        PurchaseBundle,
        ISPTopUp,
        FLLATopup,
        GetAirtime
    }
}

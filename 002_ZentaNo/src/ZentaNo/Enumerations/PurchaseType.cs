/*
 * Purchase kinds. BuyBundles, TopUp and OtherNumber reuse the values of PurchaseBundle, ISPTopUp
 * and GetAirtime, so each pair compares equal.
 */
namespace ZentaNo.Enumerations
{
    public enum PurchaseType
    {
        PayBill,
        PurchaseBundle,
        ISPTopUp,
        FLLATopup,
        GetAirtime,
        BuyBundles = PurchaseBundle,
        TopUp = ISPTopUp,
        OtherNumber = GetAirtime
    }
}

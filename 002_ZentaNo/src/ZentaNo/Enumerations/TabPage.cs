/*
 * Five tab pages, numbered in the order declared, with MultiAccountTab at zero.
 */
namespace ZentaNo.Enumerations
{
    public enum TabPage
    {
        MultiAccountTab,
        AccountTotal,
        CurrentBill,
        PaymentHistory,
        AccountSettings
    }
}

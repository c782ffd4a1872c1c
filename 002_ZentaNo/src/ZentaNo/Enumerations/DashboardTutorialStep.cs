/*
 * Names each dashboard tutorial stage, from landing to deactivated.
 */
namespace ZentaNo.Enumerations
{
    public enum DashboardTutorialStep
    {
        TutorialLanding,
        Hamburger,
        ProductSelection,
        UsageChart,
        UsageHistoryButton,
        DetailedBillButton,
        PayNowButton,
        DashboardTab,
        ProductTab,
        AccountTab,
        HelpTab,
        ShopTab,
        /// <summary>
        /// No explicit values, so this last member equals 12.
        /// </summary>
        TutorialDeactivated,
    }
}

/*
 * An internal interface with a settable unlimited flag, two settable titles and a read-only
 * ContainsLimitedBundles.
 */
namespace ZentaNo.Interfaces
{
    interface IPersonalDashboardChildViewModel
    {
        bool IsUnlimited { get; set; }

        string LeftTitle { get; set; }

        string UsedTitle { get; set; }

        bool ContainsLimitedBundles { get; }
    }
}

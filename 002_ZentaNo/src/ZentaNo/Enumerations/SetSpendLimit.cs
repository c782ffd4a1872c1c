/*
 * Two spend-limit scopes: Month is zero and Permanent is one.
 */
namespace ZentaNo.Enumerations
{
    public enum SetSpendLimit
    {
        Month,
        Permanent
    }
}

/*
 * Names three command centre columns; TopUp is zero, so it is the default.
 */
namespace ZentaNo.Enumerations
{
    public enum CommandCentreColumn
    {
        TopUp,
        Subscription,
        Manage
    }
}

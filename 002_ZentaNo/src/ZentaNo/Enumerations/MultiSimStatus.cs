/*
 * Four multi-SIM states. Active is zero, which makes Active the default value.
 */
namespace ZentaNo.Enumerations
{
    public enum MultiSimStatus
    {
        Active,
        NotActive,
        Pending,
        Unknown
    }
}

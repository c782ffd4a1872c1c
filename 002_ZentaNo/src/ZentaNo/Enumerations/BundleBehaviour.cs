/*
 * Names two bundle behaviours; REDIRECT is zero, so it is the default.
 */
namespace ZentaNo.Enumerations
{
    public enum BundleBehaviour
    {
        REDIRECT,
        NONREDIRECT
    }
}

/*
 * Four tab states. LoggedIn is zero and the default, and Unknown comes last at three.
 */
namespace ZentaNo.Enumerations
{
    public enum CurrentTab
    {
        LoggedIn,
        ONNET,
        LoggedOut,
        Unknown
    }
}

/*
 * Two ways of dismissing: Close is zero and Back is one.
 */
namespace ZentaNo.Enumerations
{
    public enum DismissalType
    {
        Close,
        Back
    }
}

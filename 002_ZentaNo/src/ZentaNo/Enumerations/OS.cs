/*
 * Platform kinds. Other is zero and the default, Android is one and Ios is two.
 */
namespace ZentaNo.Enumerations
{
    public enum OS
    {
        Other,
        Android,
        Ios
    }
}

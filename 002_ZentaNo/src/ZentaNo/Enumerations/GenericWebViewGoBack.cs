/*
 * Two go-back choices. GetHelp is zero, so it is the default value.
 */
namespace ZentaNo.Enumerations
{
    public enum GenericWebViewGoBack
    {
        GetHelp,
        JustPopMe
    }
}

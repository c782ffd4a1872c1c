/*
 * Help phone subjects, each carrying a display label through the FriendlyName attribute.
 */
using ZentaNo.Helpers;

namespace ZentaNo.Enumerations
{
    public enum GetHelpPhoneSubjectType
    {
        [FriendlyName("N/A")]
        NotApplicable,

        [FriendlyName("For Services")]
        Services,

        [FriendlyName("For Sales")]
        Sales
    }
}

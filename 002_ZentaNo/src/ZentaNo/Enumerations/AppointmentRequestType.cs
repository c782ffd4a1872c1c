/*
 * Names four appointment request operations, each tagged with a FriendlyName matching its member
 * name.
 */
using ZentaNo.Helpers;

namespace ZentaNo.Enumerations
{
    public enum AppointmentRequestType
    {
        [FriendlyName("List")]
        List,
        [FriendlyName("Schedule")]
        Schedule,
        [FriendlyName("Query")]
        Query,
        [FriendlyName("Cancel")]
        Cancel
    }
}

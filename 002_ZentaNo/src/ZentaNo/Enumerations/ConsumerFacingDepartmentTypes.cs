/*
 * Three department kinds with values 0 to 2. Each carries a FriendlyName label equal to its own
 * name.
 */
using ZentaNo.Helpers;

namespace ZentaNo.Enumerations
{
    public enum ConsumerFacingDepartmentTypes
    {
        [FriendlyName("Mobile")]
        Mobile,
        [FriendlyName("Home")]
        Home,
        [FriendlyName("Business")]
        Business
    }
}

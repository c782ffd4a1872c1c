/*
 * Two dropdown states. Collapsed is zero and is therefore the default.
 */
namespace ZentaNo.Enumerations
{
    public enum DropdownState
    {
        Collapsed,
        Expanded
    }
}

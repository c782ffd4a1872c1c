/*
 * Declares an interface with no members; implementing it costs a class nothing.
 */
namespace ZentaNo.Controls
{
    public interface IListItemIcon
    {
    }
}

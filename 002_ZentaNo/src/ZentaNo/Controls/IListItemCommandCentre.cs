/*
 * An empty interface: implementing it adds no members to the implementing type.
 */
namespace ZentaNo.Controls
{
    public interface IListItemCommandCentre
    {
    }
}

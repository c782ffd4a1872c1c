/*
 * An interface with no members, adding nothing to the contract of implementers.
 */
namespace ZentaNo.Controls
{
    public interface IListItemPeriod
    {
    }
}

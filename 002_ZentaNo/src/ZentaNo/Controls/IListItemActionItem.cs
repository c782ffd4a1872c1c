/*
 * An interface that declares nothing, so any class can implement it freely.
 */
namespace ZentaNo.Controls
{
    public interface IListItemActionItem
    {
    }
}

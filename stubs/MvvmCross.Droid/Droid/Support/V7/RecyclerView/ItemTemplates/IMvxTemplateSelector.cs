// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates): picks an item's view type and
// the layout of a view type.
namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
    public interface IMvxTemplateSelector
    {
        int GetItemViewType(object forItemObject);

        int GetItemLayoutId(int fromViewType);
    }
}

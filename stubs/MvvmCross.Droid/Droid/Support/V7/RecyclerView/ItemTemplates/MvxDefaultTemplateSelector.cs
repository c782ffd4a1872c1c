// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates): one layout for every item.
namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public MvxDefaultTemplateSelector(int itemTemplateId)
        {
            ItemTemplateId = itemTemplateId;
        }

        /// <summary>
        /// This stub's setter is private, whereas MvvmCross's setter is public, so there the
        /// template can be changed after construction.
        /// </summary>
        public int ItemTemplateId { get; private set; }

        public int GetItemViewType(object forItemObject)
        {
            return 0;
        }

        public int GetItemLayoutId(int fromViewType)
        {
            return ItemTemplateId;
        }
    }
}

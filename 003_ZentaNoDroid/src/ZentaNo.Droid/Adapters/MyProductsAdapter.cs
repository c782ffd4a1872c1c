/*
 * Builds MyProductsViewHolder rows for an MvvmCross recycler list, giving each inflated row its
 * own binding context.
 */
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace ZentaNo.Droid.Views
{
    public class MyProductsAdapter : MvxRecyclerAdapter
    {
        public MyProductsAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets a fresh context built on the parent's Android context, sharing only
            // the adapter's layout inflater holder.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, viewType, bindingContext);

            return new MyProductsViewHolder(view, bindingContext);
        }
    }
}

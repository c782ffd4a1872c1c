/*
 * Shows a tablet screen that lists the user's products, placed in a different container frame
 * depending on which tab view model presents it. OnCreateView sets up a bound recycler list and
 * binds two layouts' visibility to view model flags. OnResume flags the view model as in the
 * foreground. Every options menu selection reloads the products through the refresh command.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.Visibility;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using ZentaNo.ViewModels;
using Android.Widget;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.full_frame, false)]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.content_frame, false)]
    [Register("zentano.droid.views.MyProductsFragmentTablet")]
    public class MyProductsFragmentTablet : BaseFragment<MyProductsViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_myproducts_tablet;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            HasOptionsMenu = true;

            var productList = view.FindViewById<MvxRecyclerView>(Resource.Id.products_full_list);
            // Stops the list from taking part in nested scrolling with a scrolling parent.
            productList.NestedScrollingEnabled = false;
            // The `as` cast gives null if the binding context is not an Android one, so rows would
            // then have no context to bind against.
            var adapter = new MyProductsAdapter(BindingContext as IMvxAndroidBindingContext);
            productList.Adapter = adapter;
            productList.ItemTemplateId = Resource.Layout.row_myproducts;

            var productLayout = view.FindViewById<RelativeLayout>(Resource.Id.products_info_layout);
            var emptyProductLayout = view.FindViewById<RelativeLayout>(Resource.Id.empty_product_message);

            var set = this.CreateBindingSet<MyProductsFragmentTablet, MyProductsViewModel>();
            set.Bind(productList).For(c => c.ItemsSource).To(vm => vm.ProductItems);
            // Visible when true and Gone when false, per the converter. The list area and the
            // empty message follow separate flags, so both can be hidden at once, for example
            // before loading finishes.
            set.Bind(productLayout).For(c => c.Visibility).To(vm => vm.LoadedAndHasProducts).WithConversion(new MvxVisibilityValueConverter(), null);
            set.Bind(emptyProductLayout).For(c => c.Visibility).To(vm => vm.NoProducts).WithConversion(new MvxVisibilityValueConverter(), null);
            set.Apply();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Nothing shown here sets this back to false.
            ViewModel.InForeGround = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (menu != null)
            {
                // Clearing first keeps repeated menu creation from stacking duplicate items.
                menu.Clear();
            }
            inflater.Inflate(Resource.Menu.menu_dashboard, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Runs for any item, so every menu entry triggers a refresh.
            ViewModel.RefreshProductsCommand.Execute();
            return base.OnOptionsItemSelected(item);
        }
    }
}

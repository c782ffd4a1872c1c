/*
 * Shows the subscriber's products as a bound RecyclerView under a three-tab strip whose labels and
 * enabled state follow the MyProductsViewModel counts. OnCreateView inflates the layout, wires the
 * list adapter and builds the tabs with their bindings. OnResume and OnPause attach and detach the
 * tab listeners, which pass picks of the Mobile or Home tab on to the view model. Any options menu
 * item triggers a product refresh.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Support.Design.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using ZentaNo.Droid.Helpers;
using ZentaNo.Droid.Converters;
using Android.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.content_frame, false)]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.content_frame, false)]
    [Register ("zentano.droid.views.MyProductsFragment")]
    public class MyProductsFragment : BaseFragment<MyProductsViewModel>
    {
        /// <summary>
        /// Set in OnCreateView, so OnResume and OnPause depend on OnCreateView having run first.
        /// </summary>
        private TabLayout _productTabLayout;

        protected override int FragmentId => Resource.Layout.my_products;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Without this flag Android does not call OnCreateOptionsMenu or OnOptionsItemSelected
            // for this fragment.
            HasOptionsMenu = true;

            _productTabLayout = view.FindViewById<TabLayout>(Resource.Id.mobile_and_home_tab_layout);

            var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.myProductsList);
            // Turns off nested scrolling for the list, so it does not pass its scroll events up to
            // a nested-scrolling parent.
            recyclerView.NestedScrollingEnabled = false;

            // The adapter gets this fragment's binding context through an as-cast, which gives
            // null if the cast fails, and rows are inflated from my_products_mobile_list_cell.
            recyclerView.Adapter = new MyProductsAdapter(BindingContext as IMvxAndroidBindingContext);
            recyclerView.ItemTemplateId = Resource.Layout.my_products_mobile_list_cell;

            // Must run after _productTabLayout is found, since it adds tabs to it and binds them.
            SetupTabLayout();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel.InForeGround = true;
            // Listeners are added on each resume and removed in OnPause, so they are attached only
            // while the fragment is resumed and never twice.
            _productTabLayout.TabSelected += HighLightTab_TabSelected;
            _productTabLayout.TabReselected += HighLightTab_TabReselected;
        }

        public override void OnPause()
        {
            base.OnPause();
            _productTabLayout.TabSelected -= HighLightTab_TabSelected;
            _productTabLayout.TabReselected -= HighLightTab_TabReselected;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (menu != null)
            {
                // Clearing first keeps general_menu from being added on top of items already in
                // the menu.
                menu.Clear();
            }
            inflater.Inflate(Resource.Menu.general_menu, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every menu item leads to a refresh, whichever item was tapped, before the base
            // handling runs.
            ViewModel.RefreshProductsCommand.Execute();

            return base.OnOptionsItemSelected(item);
        }

        private void SetupTabLayout()
        {
            // The first tab added to an empty TabLayout becomes selected; this index 0 tab has
            // blank text and SelectTab ignores it.
            _productTabLayout.AddTab(_productTabLayout.NewTab().SetText(" "));

            //Hide the mobile count while loading. Set like this because it gets set to visible by bindings
            ((_productTabLayout.GetChildAt(0) as ViewGroup)?.GetChildAt(0) as ViewGroup).GetChildAt(0).Visibility = ViewStates.Gone;

            // Indices 1 and 2 are added unselected and become the Mobile and Home tabs bound
            // below.
            _productTabLayout.AddTab(_productTabLayout.NewTab().SetText(" "), false);
            _productTabLayout.AddTab(_productTabLayout.NewTab().SetText(" "), false);
            
            var set = this.CreateBindingSet<MyProductsFragment, MyProductsViewModel>();
            // Labels are built from the counts, e.g. a MobileProductsCount of 3 gives 'Mobile
            // (3)'.
            set.Bind(FindTabTextView(_productTabLayout, 1)).For(c => c.Text).SourceDescribed("'Mobile (' + MobileProductsCount + ')'");
            set.Bind(FindTabTextView(_productTabLayout, 2)).For(c => c.Text).SourceDescribed("'Home (' + HomeProductsCount + ')'");
            // Child 0 of the TabLayout is the strip that holds the tab views, so its children 1
            // and 2 are the Mobile and Home tabs, the same indices FindTabTextView uses.
            set.Bind((_productTabLayout.GetChildAt(0) as ViewGroup)?.GetChildAt(1))
                .For("Enable")
                .To(vm => vm.MobileProductsCount)
                .WithConversion(new IntGreaterThanZeroConverter());
            set.Bind((_productTabLayout.GetChildAt(0) as ViewGroup)?.GetChildAt(2))
                .For("Enable")
                .To(vm => vm.HomeProductsCount)
                .WithConversion(new IntGreaterThanZeroConverter());
            set.Bind(_productTabLayout).For("SelectedIndex").To(vm => vm.SelectedTabIndex);
            // None of the bindings in this set update the views until Apply is called.
            set.Apply();
        }

        private void HighLightTab_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            SelectTab(e.Tab.Position);
        }

        private void HighLightTab_TabReselected(object sender, TabLayout.TabReselectedEventArgs e)
        {
            // Reselecting goes through the same SelectTab, so tapping the current tab sets its
            // flag again.
            SelectTab(e.Tab.Position);
        }

        private void SelectTab(int position)
        {
            // Only positions 1 and 2 are handled; position 0, the blank first tab, changes nothing
            // in the view model.
            if (position == 1)
            {
                ViewModel.MobileIsSelected = true;

            }
            else if (position == 2)
            {
                ViewModel.HomeIsSelected = true;
            }
        }

        /// <summary>
        /// Walks from the TabLayout to its strip to the tab view and takes the tab view's child at
        /// index 1 as its label; with a different child order the as-cast gives null.
        /// </summary>
        private TextView FindTabTextView(TabLayout productTabLayout, int position)
        {
            var vGroup = productTabLayout.GetChildAt(0) as ViewGroup;
            var tabView = vGroup.GetChildAt(position) as ViewGroup;
            return tabView.GetChildAt(1) as TextView;
        }
    }
}

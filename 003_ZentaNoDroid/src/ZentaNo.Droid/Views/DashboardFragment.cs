/*
 * Shows a dashboard screen: it inflates a layout, keeps references to its views, and ties them to
 * a DashboardViewModel with MvvmCross fluent bindings. Two bound properties, ShowChart and
 * DataLoaded, run code in their setters: one shows or hides the chart carousel, the other builds
 * the carousel's pages from the view model's chart models. OnCreateView must find every view
 * before Bind runs, because the bindings and these setters use the fields. Click handlers are
 * attached in OnResume and removed in OnPause, and menu items call view model commands. The nested
 * adapter and view holder bind each bill row's title and amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Converters;
using ZentaNo.Droid.Helpers;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V4;
using Android.Support.Percent;
using Android.Runtime;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Registers this fragment to be placed in content_frame when the host is showing either of
    /// these view models.
    /// </summary>
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.content_frame)]
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.content_frame)]
    public class DashboardFragment : BaseFragment<DashboardViewModel>
    {
        protected override int FragmentId => Resource.Layout.Dashboard;

        /// <summary>
        /// Nullable, so a null value can be stored without touching the carousel.
        /// </summary>
        private bool? _showChart;

        public bool? ShowChart
        {
            get{return _showChart;}
            set
            {
                _showChart = value;
                // Guards value.Value, which would throw on null; with null only the backing field
                // changes.
                if (_showChart != null)
                {
                    _carousel.Visibility = value.Value ? ViewStates.Visible : ViewStates.Gone;
                    // Asks the scroll view to redraw after the carousel's height changes through
                    // Visible or Gone.
                    _scrollView.Invalidate();
                }
            }
        }

        /// <summary>
        /// Only a true value does anything beyond storing the flag; false leaves the current
        /// carousel adapter in place.
        /// </summary>
        private bool _dataLoaded;

        public bool DataLoaded
        {
            get{return _dataLoaded;}
            set
            {
                _dataLoaded = value;
                if(_dataLoaded)
                {
                    // Builds one pager page per chart model, in the view model's order. Each page
                    // is titled by SelectedChart, hosts a ProgressChartFragment and gets the model
                    // as its argument.
                    List<MvxCachingFragmentStatePagerAdapter.FragmentInfo> charts = new List<MvxCachingFragmentStatePagerAdapter.FragmentInfo>();

                    foreach (ProgressChartModel model in ViewModel.ChartModel)
                    {
                        charts.Add(new MvxCachingFragmentStatePagerAdapter.FragmentInfo(model.SelectedChart, typeof(ProgressChartFragment), model, null));
                    }

                    // A new adapter is built and set each time true arrives, replacing the old
                    // pages.
                    adapter = new DashboardChartAdapter(Activity, ChildFragmentManager, charts);

                    _carousel.Adapter = adapter;

                    // Picks the starting page by priority: MobileData, then ONNET, then Voice,
                    // then VAS. The first model of that type is used. For example, with charts
                    // [Voice, MobileData], MobileData wins and the pager moves to index 1. If no
                    // type matches, the pager stays on its default item.
                    if(ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.MobileData))
                    {
                        _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(
                            ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.MobileData)), true);    
                    }
                    else if(ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.ONNET))
                    {
                        _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(
                            ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.ONNET)), true);    
                    }
                    else if(ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.Voice))
                    {
                        _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(
                            ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.Voice)), true);    
                    }
                    else if(ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.VAS))
                    {
                        _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(
                            ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.VAS)), true);    
                    }
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            // Without this flag, OnCreateOptionsMenu would not be called for this fragment.
            HasOptionsMenu = true;

            //Primary product views
            _primaryProductContainer = view.FindViewById<LinearLayout>(Resource.Id.primary_product_container);

            _carouselOuterContainer = view.FindViewById<LinearLayout>(Resource.Id.carousel_outer_container);

            //Element views
            _detailedBillContainer = view.FindViewById<LinearLayout>(Resource.Id.detailed_bill_container);
            _scrollView = view.FindViewById<ScrollView>(Resource.Id.scroll_view);

            //Springloaded views
            _productErrorMessage = view.FindViewById<PrirodexTextView>(Resource.Id.product_error_message);
            _usageContainer = view.FindViewById<PercentRelativeLayout>(Resource.Id.usage_subcontainer);
            _productErrorContainer = view.FindViewById<RelativeLayout>(Resource.Id.error_container);

            //Dropdown views
            _productSpinner = view.FindViewById<MvxAppCompatSpinner>(Resource.Id.spinner);
            _spinnerText = view.FindViewById<PrirodexTextView>(Resource.Id.filter_spinner);
            _spinnerImage = view.FindViewById<ImageView>(Resource.Id.filter_spinner_image);

            //Primary product dropdown
            _primaryProductText = view.FindViewById<PrirodexTextView>(Resource.Id.primary_product_description);
            _primaryProductSpinner = view.FindViewById<RelativeLayout>(Resource.Id.primary_product_spinner);
            _primaryProduct = view.FindViewById<TDropDown>(Resource.Id.primary_product_spinner_filter);

            //Detailed list views
            _detailedBillList = view.FindViewById<MvxRecyclerView>(Resource.Id.detailed_bill_list);
            _carousel = view.FindViewById<ViewPager>(Resource.Id.carousel);
            _underline = view.FindViewById<View>(Resource.Id.view_underline);

            //Button Views
            _detailedBillButton = view.FindViewById<TButton>(Resource.Id.detailed_bill_button);
            _payNowButton = view.FindViewById<TButton>(Resource.Id.pay_now_button);

            // Keeps up to three chart pages on each side of the current one alive, so their
            // fragments are not destroyed and rebuilt while swiping.
            _carousel.OffscreenPageLimit = 3;

            // Must run after every field above is assigned. The bindings target these views, and
            // the DataLoaded and ShowChart setters use _carousel and _scrollView.
            Bind();

            return view;
        }

        TDropDown _primaryProduct;

        TButton _detailedBillButton, _payNowButton;

        PrirodexTextView _productErrorMessage, _spinnerText, _primaryProductText;

        PercentRelativeLayout _usageContainer;

        RelativeLayout _productErrorContainer, _primaryProductSpinner;

        MvxAppCompatSpinner _productSpinner;

        ImageView _spinnerImage;

        LinearLayout _primaryProductContainer, _carouselOuterContainer, _detailedBillContainer;

        View _underline;

        MvxRecyclerView _detailedBillList;

        ViewPager _carousel;

        ScrollView _scrollView;

        /// <summary>
        /// The adapter currently set on the carousel; it is replaced each time DataLoaded becomes
        /// true.
        /// </summary>
        DashboardChartAdapter adapter;

        void Bind()
        {
            MvxFluentBindingDescriptionSet<DashboardFragment, DashboardViewModel> set =
                    this.CreateBindingSet<DashboardFragment, DashboardViewModel>();

            // Binds the view model's flag to this fragment's own property, so the DataLoaded
            // setter builds the carousel pages.
            set.Bind(this).For(v => v.DataLoaded).To(vm => vm.ProductDataLoaded);

            set.Bind(_detailedBillList).For(v => v.ItemsSource).To(vm => vm.BillItems);

            //Detailed bill button
            set.Bind(_detailedBillButton).To(vm => vm.BillingDetailsCommand);

            // The bill buttons and the underline all follow the same ShowBillButtons flag through
            // the same converter.
            set.Bind(_detailedBillButton).For(c => c.Visibility).To(vm => vm.ShowBillButtons).WithConversion(new DashboardIfTrueVisibleConverter());

            //Product error message
            set.Bind(_productErrorMessage).For(v => v.Text).To(vm => vm.ProductErrorMsg);

            //Primary Product views
            set.Bind(_primaryProductText).For(v => v.Text).To(vm => vm.PrimaryProductBodyText);
            // The error container's visibility follows whether ProductErrorMsg is empty, with true
            // passed as the converter parameter.
            set.Bind(_productErrorContainer).For(v => v.Visibility).To(vm => vm.ProductErrorMsg).WithConversion(new EmptyStringVisibilityConverter(), true);

            // Both this property and the carousel binding below follow ShowPager; the property
            // setter also invalidates the scroll view.
            set.Bind(this).For(v => v.ShowChart).To(vm => vm.ShowPager);

            set.Bind(_carousel).For(c => c.Visibility).To(vm => vm.ShowPager).WithConversion(new DashboardIfTrueVisibleConverter());

            set.Bind(_underline).For(c => c.Visibility).To(vm => vm.ShowBillButtons).WithConversion(new DashboardIfTrueVisibleConverter());

            set.Bind(_primaryProductContainer).For(c => c.Visibility).To(vm => vm.ShowNoProductSelectedView).WithConversion(new DashboardIfTrueVisibleConverter());

            set.Bind(_carouselOuterContainer).For(c => c.Visibility).To(vm => vm.PrimaryProductSelected).WithConversion(new DashboardIfTrueVisibleConverter());

            //Pay now button
            set.Bind(_payNowButton).To(vm => vm.PayNowCommand);

            set.Bind(_payNowButton).For(c => c.Visibility).To(vm => vm.ShowBillButtons).WithConversion(new DashboardIfTrueVisibleConverter());

            // The same ShowNoProductSelectedView flag drives both containers, using the
            // IfTrueVisible converter for one and the IfTrueInvisible converter for the other.
            set.Bind(_detailedBillContainer).For(c => c.Visibility).To(vm => vm.ShowNoProductSelectedView).WithConversion(new DashboardIfTrueInvisibleConverter());
            // No binding above is live until this call.
            set.Apply();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Each subscription is paired with an unsubscription in OnPause, so handlers do not
            // pile up when the fragment is resumed again.
            _spinnerImage.Click += SelectProductOnClick;

            _spinnerText.Click += SelectProductOnClick;

            _primaryProductSpinner.Click += SelectPrimaryProductClick;
        }

        public override void OnPause()
        {
            base.OnPause();

            _spinnerImage.Click -= SelectProductOnClick;

            _spinnerText.Click -= SelectProductOnClick;

            _primaryProductSpinner.Click -= SelectPrimaryProductClick;
        }

        /// <summary>
        /// The text and image act as the visible trigger; clicking the spinner through code opens
        /// its dropdown.
        /// </summary>
        void SelectProductOnClick(object sender, EventArgs e)
        {
            _productSpinner.PerformClick();
        }

        /// <summary>
        /// Forwards the tap on the primary product row to the spinner inside the TDropDown control.
        /// </summary>
        void SelectPrimaryProductClick(object sender, EventArgs e)
        {
            _primaryProduct.Spinner.PerformClick();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clears items left by the activity or an earlier inflation, so menu_flow items are
            // not added twice.
            if (menu != null){menu.Clear();}

            inflater.Inflate(Resource.Menu.menu_flow, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Other item ids fall through without an action; the base handler is still called for
            // every item, and its result is returned.
            switch (item.ItemId)
            {
                case Resource.Id.prirodex_refresh:
                    ViewModel.RefreshCommand.Execute();
                    break;
                case Resource.Id.prirodex_start_tutorial:
                    ViewModel.StartTutorialCommand.Execute();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Recycler adapter that builds DetailedBillViewHolder rows instead of the default holder.
        /// </summary>
        public class DashboardBillAdapter : MvxRecyclerAdapter
        {
            public DashboardBillAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
            {

            }

            public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder
            (ViewGroup parent, int viewType)
            {
                // Each row gets its own binding context, sharing the adapter's layout inflater
                // holder.
                var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
                var itemView = InflateViewForHolder(parent, viewType, bindingContext);

                // Returns the custom holder so the title and amount bindings below are set up for
                // this row.
                return new DetailedBillViewHolder(itemView, bindingContext);
            }
        }

        /// <summary>
        /// Row holder for one DashboardBillItem, binding its title and amount views.
        /// </summary>
        public class DetailedBillViewHolder: MvxRecyclerViewHolder
        {
            public DetailedBillViewHolder(View itemView, IMvxAndroidBindingContext context)
                :base(itemView, context)
            {
                PrirodexTextView title = itemView.FindViewById<PrirodexTextView>(Resource.Id.bill_title);
                CurrencyTextView amount = itemView.FindViewById<CurrencyTextView>(Resource.Id.bill_amount);

                // DelayBind waits until the row's data context is assigned, so the binding set is
                // built against a DashboardBillItem.
                this.DelayBind(() => 
                {
                    MvxFluentBindingDescriptionSet<DetailedBillViewHolder, DashboardBillItem> set =
                    this.CreateBindingSet<DetailedBillViewHolder, DashboardBillItem>();

                    // The title is shown upper-cased through the converter.
                    set.Bind(title).For(v => v.Text).To(vm=>vm.Title).WithConversion(new StringToUpperConverter());

                    // Binds the numeric Amount property of the currency view, not its Text.
                    set.Bind(amount).For(v => v.Amount).To(vm => vm.Amount);

                    set.Apply();
                });
            }
        }
    }
}

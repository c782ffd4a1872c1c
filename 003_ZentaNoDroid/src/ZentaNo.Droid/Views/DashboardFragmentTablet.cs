/*
 * Shows the tablet dashboard for a selected product: a swipeable carousel of usage charts, a list
 * of bill items, bill and pay buttons, and error or no-product panels. OnCreateView looks up the
 * layout's views, then binds them to the DashboardViewModel, and finally places the dashboard
 * navigation fragment into the navigation frame. The ProductDataLoaded binding drives DataLoaded,
 * which builds the chart pages once data arrives and moves to the preferred chart. OnResume
 * attaches click handlers that open the product spinners, and OnPause detaches them. The options
 * menu forwards refresh and tutorial actions to view-model commands.
 */
namespace ZentaNo.Droid.Views
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Akavache;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.Percent;
    using Android.Support.V4.View;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using Felipecsl.GifImageViewLibrary;
    using Helpers;
    using MvvmCross.Binding;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Binding.Droid.BindingContext;
    using MvvmCross.Droid.Shared.Attributes;
    using MvvmCross.Droid.Support.V4;
    using MvvmCross.Droid.Support.V7.AppCompat;
    using MvvmCross.Droid.Support.V7.AppCompat.Widget;
    using MvvmCross.Droid.Support.V7.RecyclerView;
    using MvvmCross.Platform.Converters;
    using MvvmCross.Plugins.Visibility;
    using ZentaNo.Droid.Controls;
    using ZentaNo.Droid.Converters;
    using ZentaNo.Enumerations;
    using ZentaNo.Models;
    using ZentaNo.ViewModels;

    /// <summary>
    /// Registers this fragment for both the logged-in and ONNET tab hosts, placed in the LHS
    /// navigation frame and not added to the back stack.
    /// </summary>
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.LHSNavigationFrame, false)]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.LHSNavigationFrame, false)]
    [Register("zentano.droid.views.DashboardFragmentTablet")]
    public class DashboardFragmentTablet : BaseFragment<DashboardViewModel>
    {
        private ViewPager _carousel;
        private MvxRecyclerView _detailedBillList;
        private TButton _detailedBillButton;
        private TButton _payNowButton;
        private PrirodexTextView _productErrorMessage;
        private PrirodexTextView _spinnerText;
        private PrirodexTextView _primaryProductText;
        private ImageView _spinnerImage;
        private PercentRelativeLayout _usageContainer;
        private RelativeLayout _productErrorContainer;
        private RelativeLayout _primaryProductSpinnerContainer;
        private MvxAppCompatSpinner _productSpinner;
        private LinearLayout _primaryProductContainer;
        private LinearLayout _carouselOuterContainer;
        private LinearLayout _detailedBillContainer;
        private ScrollView _scrollView;
        private TDropDown _primaryProductSpinner;
        private View _underline;
        private FrameLayout _advert;
        private LinearLayout _advertParent;
        private ImageView _closeBanner;
        private ImageView _tempBanner;
        private GifImageView _gifImageView;

        /// <summary>
        /// Null means the chart visibility has not been reported yet, so the carousel keeps
        /// whatever visibility the layout gave it.
        /// </summary>
        private bool? _showChart;
        private bool _dataLoaded;
        /// <summary>
        /// Holds the chart pager adapter created in DataLoaded; a new one replaces it each time
        /// data is reported as loaded.
        /// </summary>
        private DashboardChartAdapter adapter;

        /// <summary>
        /// Bound to ShowPager; it toggles the carousel between Visible and Gone and redraws the
        /// scroll view so the layout around it updates.
        /// </summary>
        public bool? ShowChart
        {
            get
            {
                return _showChart;
            }
            set
            {
                _showChart = value;
                // A null value is stored but leaves the carousel untouched.
                if (_showChart.HasValue)
                {
                    _carousel.Visibility = _showChart.Value ? ViewStates.Visible : ViewStates.Gone;
                    _scrollView.Invalidate();
                }
            }
        }

        /// <summary>
        /// Bound to ProductDataLoaded; a true value rebuilds the carousel pages from
        /// ViewModel.ChartModel, and false only records the flag.
        /// </summary>
        public bool DataLoaded
        {
            get
            {
                return _dataLoaded;
            }
            set
            {
                _dataLoaded = value;
                if(_dataLoaded)
                {
                    // One page is created per chart model, in ChartModel order, each shown by
                    // ProgressChartFragmentTablet with its model as the page argument.
                    List<MvxCachingFragmentStatePagerAdapter.FragmentInfo> pages = new List<MvxCachingFragmentStatePagerAdapter.FragmentInfo>();
                    
                    foreach(ProgressChartModel model in ViewModel.ChartModel)
                    {
                        pages.Add(new MvxCachingFragmentStatePagerAdapter.FragmentInfo(model.SelectedChart, typeof(ProgressChartFragmentTablet), model));
                    }

                    adapter = new DashboardChartAdapter(this.Activity, this.ChildFragmentManager, pages);

                    _carousel.Adapter = adapter;

                    // Picks the starting page by usage type in the priority Data, TalkTime, SMS,
                    // Airtime. For charts ordered SMS then Data, the Data chart at index 1 is
                    // selected; if no type matches, the pager stays on its first page.
                    if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.Data))
                    {
                        _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.Data)), smoothScroll: true);
                    }
                    else if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.TalkTime))
                    {
                        _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.TalkTime)), smoothScroll: true);
                    }
                    else if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.SMS))
                    {
                        _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.SMS)), smoothScroll: true);
                    }
                    else if (ViewModel.ChartModel.Any(x => x.UsageHistoryType == UsageHistoryType.Airtime))
                    {
                        _carousel.SetCurrentItem(ViewModel.ChartModel.IndexOf(ViewModel.ChartModel.FirstOrDefault(x => x.UsageHistoryType == UsageHistoryType.Airtime)), smoothScroll: true);
                    }
                }
            }
        }

        protected override int FragmentId
        {
            get { return Resource.Layout.DashboardFragmentTablet; }
        }

        #region Interface Methods

        /// <summary>
        /// Fields must be looked up before Bind runs, because the binding set refers to them
        /// directly.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            _primaryProductSpinnerContainer = view.FindViewById<RelativeLayout>(Resource.Id.dashboardPrimaryProductSpinnerContainer);
            _primaryProductSpinner = view.FindViewById<TDropDown>(Resource.Id.dashboardPrimaryDropDown);

            // Lets this fragment contribute the base menu through OnCreateOptionsMenu.
            HasOptionsMenu = true;
            _primaryProductContainer = view.FindViewById<LinearLayout>(Resource.Id.dashboardPrimaryProductContainer);
            _carouselOuterContainer = view.FindViewById<LinearLayout>(Resource.Id.dashboardCarouselOuterContainer);
            _detailedBillContainer = view.FindViewById<LinearLayout>(Resource.Id.dashboardDetailedBillContainer);
            _detailedBillList = view.FindViewById<MvxRecyclerView>(Resource.Id.dashboardDetailedBillList);
            // Turned off so the bill list scrolls with the surrounding scroll view rather than on
            // its own.
            _detailedBillList.NestedScrollingEnabled = false;
            _productErrorMessage = view.FindViewById<PrirodexTextView>(Resource.Id.productErrorMsg);
            _usageContainer = view.FindViewById<PercentRelativeLayout>(Resource.Id.usageContainer);
            _productErrorContainer = view.FindViewById<RelativeLayout>(Resource.Id.dashboardProductErrorContainer);
            _primaryProductText = view.FindViewById<PrirodexTextView>(Resource.Id.dashboardPrimaryProductBody);
            _scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollView);
            _productSpinner = view.FindViewById<MvxAppCompatSpinner>(Resource.Id.dashboardProductSpinner);
            _spinnerImage = view.FindViewById<ImageView>(Resource.Id.dashboardSpinnerImage);
            _spinnerText = view.FindViewById<PrirodexTextView>(Resource.Id.dashboardSpinnerText);
            _carousel = view.FindViewById<ViewPager>(Resource.Id.dashboardCarousel);
            _underline = view.FindViewById<View>(Resource.Id.underline);
            _detailedBillButton = view.FindViewById<TButton>(Resource.Id.dashboardDetailedBillButton);
            _payNowButton = view.FindViewById<TButton>(Resource.Id.dashboardPayNowButton);

            // Keeps up to three chart pages alive on each side of the current one, so swiping does
            // not recreate their fragments.
            _carousel.OffscreenPageLimit = 3;
            this.Bind();

            // Swaps the navigation frame's content for a new navigation fragment built from the
            // view model's IsOnnet flag, tagged so it can be found later.
            FragmentManager.BeginTransaction().Replace(NavigationFrame, new DashboardNavigationFragmentTablet(ViewModel.IsOnnet, ""), "lhsDashboardNavigation").Commit();

            return view;
        }

        #endregion

        #region Binding Methods

        /// <summary>
        /// Wires view-model properties and commands to the views; Apply activates all of them at
        /// once.
        /// </summary>
        private void Bind()
        {
            var set = this.CreateBindingSet<DashboardFragmentTablet, DashboardViewModel>();

            set.Bind(this).For(v => v.DataLoaded).To(vm => vm.ProductDataLoaded);
            set.Bind(_detailedBillList).For(v => v.ItemsSource).To(vm => vm.BillItems);
            set.Bind(_detailedBillButton).To(vm => vm.BillingDetailsCommand);
            set.Bind(_detailedBillButton).For(c => c.Visibility).To(vm => vm.ShowBillButtons).WithConversion(new DashboardIfTrueVisibleConverter());
            set.Bind(_productErrorMessage).For(v => v.Text).To(vm => vm.ProductErrorMsg);
            set.Bind(_primaryProductText).For(v => v.Text).To(vm => vm.PrimaryProductBodyText);
            //Progress Chart Bindings
            set.Bind(this).For(c => c.ShowChart).To(vm => vm.ShowPager);

            //Error bindings
            set.Bind(_productErrorContainer).For(v => v.Visibility).To(vm => vm.ProductErrorMsg).WithConversion(new EmptyStringVisibilityConverter(), true);
            // ShowBillButtons drives the underline, the detailed-bill button and the pay-now
            // button together.
            set.Bind(_underline).For(c => c.Visibility).To(vm => vm.ShowBillButtons).WithConversion(new DashboardIfTrueVisibleConverter()); ;
            // ShowNoProductSelectedView drives this container through the IfTrueVisible converter
            // and the detailed-bill container below through the IfTrueInvisible converter.
            set.Bind(_primaryProductContainer).For(v => v.Visibility).To(vm => vm.ShowNoProductSelectedView).WithConversion(new DashboardIfTrueVisibleConverter());
            set.Bind(_carouselOuterContainer).For(v => v.Visibility).To(vm => vm.PrimaryProductSelected).WithConversion(new DashboardIfTrueVisibleConverter());
            set.Bind(_payNowButton).To(vm => vm.PayNowCommand);
            set.Bind(_payNowButton).For(c => c.Visibility).To(vm => vm.ShowBillButtons).WithConversion(new DashboardIfTrueVisibleConverter());
            set.Bind(_detailedBillContainer).For(c => c.Visibility).To(vm => vm.ShowNoProductSelectedView).WithConversion(new DashboardIfTrueInvisibleConverter());

            set.Apply();
        }

        #endregion

        #region Lifecycle Methods
        /// <summary>
        /// Handlers are added here and removed in OnPause; without the pairing, each resume would
        /// add another handler and one tap would open the spinner several times.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            CheckIfAdvertClosed();


            _spinnerImage.Click += this.SelectProductOnClick;
            _spinnerText.Click += this.SelectProductOnClick;
            _primaryProductSpinnerContainer.Click += this.SelectPrimaryProductOnClick;
        }

        /// <summary>
        /// Removes the advert view and records the closed state in the in-memory cache, then
        /// re-runs the check that reads that state.
        /// </summary>
        private void _closeBanner_Click(object sender, EventArgs e)
        {
            _advertParent.RemoveView(_advert);

            // Convert.ToByte(false) stores the single byte 0, which CheckIfAdvertClosed reads back
            // as false.
            BlobCache.InMemory.Insert("Closed", new byte[] { System.Convert.ToByte(false) });

            CheckIfAdvertClosed();
        }

        /// <summary>
        /// Reads the "Closed" entry from Akavache's in-memory cache and removes the advert when the
        /// first stored byte converts to false. A missing key lands in the empty error handler, so
        /// nothing is removed.
        /// </summary>
        private void CheckIfAdvertClosed()
        {
            BlobCache.InMemory.Get("Closed").Subscribe(item =>
            {
                // An empty byte array is ignored, so index 0 is only read when present.
                if (item.Length > 0)
                {
                    Boolean advertStillShown= System.Convert.ToBoolean(item[0]);

                    if (!advertStillShown)
                    {
                        //Remove the advert if the user clicked the close button previously and didnt close the app between sessions
                        _advertParent.RemoveViewInLayout(_advert);
                    }

                }

            }, ex => { });
        }

        /// <summary>
        /// Reads a raw drawable resource into memory, hands the bytes to the GIF view and starts
        /// it; any exception is written to the console instead of being thrown.
        /// </summary>
        private void LoadGif()
        {
            try
            {
                System.IO.Stream stream = Resources.OpenRawResource(Resource.Drawable.webartology5060468822);
                byte[] bytes = ConvertByteArray(stream);
                _gifImageView.SetBytes(bytes);
                _gifImageView.StartAnimation();
            }
            catch (Exception pue)
            {
                System.Console.WriteLine("Error loading Gif: {0}", pue.Message);
            }
        }

        /// <summary>
        /// Copies the stream into memory in 16 KB chunks until Read returns 0. A 40,000-byte stream
        /// is read as 16,384, 16,384 and 7,232 bytes, then a read of 0 ends the loop.
        /// </summary>
        private byte[] ConvertByteArray(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            _spinnerImage.Click -= this.SelectProductOnClick;
            _spinnerText.Click -= this.SelectProductOnClick;
            _primaryProductSpinnerContainer.Click -= this.SelectPrimaryProductOnClick;
        }

        #endregion

        #region UI Events
        /// <summary>
        /// Tapping the spinner image or text opens the product spinner as if it had been tapped
        /// itself.
        /// </summary>
        private void SelectProductOnClick(object sender, EventArgs e)
        {
            _productSpinner.PerformClick();
        }


        /// <summary>
        /// Opens the inner spinner of the primary product drop-down when its container is tapped.
        /// </summary>
        private void SelectPrimaryProductOnClick(object sender, EventArgs e)
        {
            _primaryProductSpinner.Spinner.PerformClick();
        }
        #endregion

        #region Menu Methods
        /// <summary>
        /// The menu is cleared first so items already in it are not duplicated when the base menu
        /// is inflated.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (menu != null)
            {
                menu.Clear();
            }

            inflater.Inflate(Resource.Menu.base_menu, menu);

            base.OnCreateOptionsMenu(menu, inflater);
        }
        /// <summary>
        /// Runs the matching view-model command and still returns the base result, so a handled
        /// item is not reported as consumed by this override.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_refresh:
                    ViewModel.RefreshCommand.Execute();
                    break;
                case Resource.Id.menu_Startguide:
                    ViewModel.StartTutorialCommand.Execute();
                    break;

            }
            return base.OnOptionsItemSelected(item);
        }
        #endregion
        /// <summary>
        /// Recycler adapter for bill rows that gives every row its own binding context, so each row
        /// binds to its own bill item.
        /// </summary>
        public class DashboardBillAdapterTablet : MvxRecyclerAdapter
        {
            public DashboardBillAdapterTablet(IMvxAndroidBindingContext bindingContext)
                : base(bindingContext)
            {
            }

            public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // The new context reuses the adapter's layout inflater holder, so rows inflate the
                // same way as the adapter's other views.
                var bindingContext = new MvxAndroidBindingContext(parent.Context, this.BindingContext.LayoutInflaterHolder);
                var itemView = InflateViewForHolder(parent, viewType, bindingContext);

                return new DetailedBillViewHolderTablet(itemView, bindingContext);
            }
        }

        /// <summary>
        /// Binds one bill row: the title in upper case and the amount through ValueToRandConverter.
        /// </summary>
        public class DetailedBillViewHolderTablet : MvxRecyclerViewHolder
        {
            public DetailedBillViewHolderTablet(View itemView, IMvxAndroidBindingContext context)
                : base(itemView, context)
            {

                var title = itemView.FindViewById<PrirodexTextView>(Resource.Id.itemTitle);
                var amount = itemView.FindViewById<CurrencyTextView>(Resource.Id.itemAmount);

                // DelayBind defers the bindings until the row receives its DashboardBillItem data
                // context, so the lookups above are done once and the bindings follow each reuse
                // of the row.
                this.DelayBind(() =>
                {
                    var set = this.CreateBindingSet<DetailedBillViewHolderTablet, DashboardBillItem>();

                    set.Bind(title).For(v => v.Text).To(vm => vm.Title).WithConversion(new StringToUpperConverter(), null);
                    set.Bind(amount).For(v => v.Amount).To(vm => vm.Amount).WithConversion(new ValueToRandConverter(), null);
                    set.Apply();
                });
            }
        }
    }
}

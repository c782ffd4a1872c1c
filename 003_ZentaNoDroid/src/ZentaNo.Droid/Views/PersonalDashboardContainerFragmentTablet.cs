/*
 * Tablet right-pane personal dashboard that hosts the Data, Voice and SMS usage panels in a tabbed
 * ViewPager. When it gets its view model, it installs the matching navigation fragment in the left
 * frame. Nothing is shown until the view model raises VoiceVMDataLoaded. That handler builds the
 * adapter and tabs, adds three hidden tabs, moves to the first viewable tab (or shows a no-data
 * message), then wires the tab events. Tab selections are checked against each panel's CanView. A
 * blocked choice snaps back to the last accepted tab held in _currentTab.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Adapters;
using ZentaNo.Droid.Converters;
using ZentaNo.Droid.Helpers;
using ZentaNo.Droid.ModalPopups;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.RHSContainer, false)] //Added Tablet
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.RHSContainer, false)] //Added Tablet
    public class PersonalDashboardContainerFragmentTablet : BaseFragment<PersonalDashboardContainerViewModel>,
        GenericContainerTwoPanelActivityTablet.IOnBackPressedListener
    {
        /// <summary>
        /// Pie-versus-minimum state per bundle. These are written by the panels'
        /// SetBundleTypeState, default to pie, and are shared by every instance.
        /// </summary>
        public static bool IsPieVoice { get; set; } = true;
        public static bool IsPieData { get; set; } = true;
        public static bool IsPieSms { get; set; } = true;
        public static bool IsPieWifi { get; set; } = true;

        private TabLayout _bundleTypeTabs;
        private ViewPager _bundleTypeViewPager;
        private TextView _noDataMessage;
        private ScrollView _scrollView;
        private View _view;
        private int _currentTab;

        /// <summary>
        /// Views are resolved through FindElementActivity, with the backing field passed by ref.
        /// </summary>
        private TabLayout BundleTypeTabs
        {
            get { return this.FindElementActivity(ref _bundleTypeTabs, Resource.Id.BundleTypeTabLayout); }
        }

        private ViewPager BundleTypeViewPager
        {
            get { return this.FindElementActivity(ref _bundleTypeViewPager, Resource.Id.BundleTypeViewPager); }
        }

        private TextView NoDataMessage
        {
            get { return this.FindElementActivity(ref _noDataMessage, Resource.Id.PersonalDashNoPackage); }
        }

        private ScrollView ScrollView
        {
            get { return this.FindElementActivity(ref _scrollView, Resource.Id.PersonalDashboardScrollView); }
        }

        protected override int FragmentId => Resource.Layout.personal_dashboard_container_fragment_tablet;

        /// <summary>
        /// Replaces the left navigation frame with a navigation fragment built for
        /// ViewModel.Product, tagged lhsPersonalDashNav.
        /// </summary>
        public override void OnViewModelSet()
        {
            base.OnViewModelSet();

            FragmentManager.BeginTransaction()
                .Replace(NavigationFrame, new PersonalDashboardNavigationFragmentTablet(ViewModel.Product),
                    "lhsPersonalDashNav")
                .Commit();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = base.OnCreateView(inflater, container, savedInstanceState);
            var set = this.CreateBindingSet<PersonalDashboardContainerFragmentTablet, PersonalDashboardContainerViewModel>();
            // The app bar text follows FriendlyName one way, through
            // NavBarTitleVisiblityConverter.
            set.Bind(AppBarText).To(vm => vm.FriendlyName).WithConversion(new NavBarTitleVisiblityConverter()).OneWay();
            set.Apply();

            return _view;
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel.InForeGround = true;
            ViewModel.IsViewLoading = true;
            ViewModel.VoiceVMDataLoaded += ViewModel_VoiceVMDataLoaded;
            // Tab handlers are only attached here once the tabs are visible, which happens after
            // the first data load. Before that, ViewModel_VoiceVMDataLoaded attaches them.
            if (BundleTypeTabs.Visibility == ViewStates.Visible)
            {
                BundleTypeTabs.TabReselected += BundleTypeTabs_TabReselected;
                BundleTypeTabs.TabSelected += BundleTypeTabs_TabSelected;
            }
        }

        public override void OnPause()
        {
            // Detaches everything OnResume or the load handler may have attached, so a paused
            // fragment does not react.
            ViewModel.VoiceVMDataLoaded -= ViewModel_VoiceVMDataLoaded;
            BundleTypeTabs.TabReselected -= BundleTypeTabs_TabReselected;
            BundleTypeTabs.TabSelected -= BundleTypeTabs_TabSelected;
            base.OnPause();
        }

        private void ShowUpgradeNotification()
        {
            var notificationPopup = new PurpleNotificationModalPopup(Activity, "You are due for an upgrade!", -1);
            notificationPopup.Show();
        }

        /// <summary>
        /// Back on this pane closes the whole hosting activity.
        /// </summary>
        public void HandleBackPress()
        {
            Activity.Finish();
        }

        private void BundleTypeTabs_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            var tabPosition = e.Tab.Position;
            CheckTabState(tabPosition);
        }

        /// <summary>
        /// Reselection also goes through CheckTabState, so tapping the current tab re-applies the
        /// page and scrolls to the top.
        /// </summary>
        private void BundleTypeTabs_TabReselected(object sender, TabLayout.TabReselectedEventArgs e)
        {
            var tabPosition = e.Tab.Position;
            CheckTabState(tabPosition);
        }

        /// <summary>
        /// A tab whose panel cannot be viewed is refused. NavigateToTab re-selects _currentTab, so
        /// the strip snaps back. An accepted tab only moves the pager, because the tab is already
        /// selected, and becomes the new _currentTab.
        /// </summary>
        private void CheckTabState(int tabPosition)
        {
            if (!CanInteract(tabPosition))
            {
                NavigateToTab(_currentTab, false);
                return;
            }

            NavigateToTab(tabPosition, true);
            _currentTab = tabPosition;
        }

        /// <summary>
        /// Tab 0 is swapped for StartingTab(), the first viewable tab. For example, with Data
        /// blocked and Voice viewable, 0 becomes 1. The tab itself is selected only when withOutTab
        /// is false.
        /// </summary>
        private void NavigateToTab(int currentTab, bool withOutTab = false)
        {
            var startingTab = currentTab == 0 ? StartingTab() : currentTab;
            BundleTypeViewPager.SetCurrentItem(startingTab, false);

            if (!withOutTab)
                BundleTypeTabs.GetTabAt(startingTab).Select();

            if (ScrollView != null)
                ScrollView.ScrollTo(0, 0);
        }

        /// <summary>
        /// Runs on each data load. It rebuilds the adapter and tabs and offers the upgrade popup
        /// when eligible. It then either shows the no-data message or positions the pager and
        /// reveals the tabs.
        /// </summary>
        private async void ViewModel_VoiceVMDataLoaded(object sender, EventArgs e)
        {
            SetupTabLayoutViewPager(BundleTypeViewPager, BundleTypeTabs);

            if (ViewModel.IsEligibleToUpgrade)
            {
                ShowUpgradeNotification();
            }

            var startingTab = StartingTab();
            // StartingTab returns 3 only when Data, Voice and SMS all have CanView false, so
            // nothing usable is left.
            if (startingTab >= 3)
            {
                NoDataMessage.Visibility = ViewStates.Visible;
                BundleTypeViewPager.Visibility = ViewStates.Gone;
                ScrollView.Visibility = ViewStates.Gone;
            }
            else
            {
                // Items 5 and 6 lie past the three adapter pages, which ViewPager clamps to the
                // last page. The 100 ms awaits let the UI loop run between steps before
                // NavigateToTab applies the real tab.
                BundleTypeViewPager.SetCurrentItem(5, false);
                BundleTypeViewPager.SetCurrentItem(6, false);
                await Task.Delay(100);
                BundleTypeViewPager.SetCurrentItem(5, false);
                BundleTypeViewPager.SetCurrentItem(6, false);
                NavigateToTab(_currentTab, false);
                await Task.Delay(100);
                BundleTypeTabs.Visibility = ViewStates.Visible;
                ScrollView.Visibility = ViewStates.Visible;
            }

            // Tab events are wired only after setup, so the selections made above do not pass
            // through CheckTabState.
            BundleTypeTabs.TabReselected += BundleTypeTabs_TabReselected;
            BundleTypeTabs.TabSelected += BundleTypeTabs_TabSelected;
            ViewModel.IsBusy = false;
        }

        /// <summary>
        /// List order fixes the tab indexes: 0 Data, 1 Voice, 2 SMS. These must match the cases in
        /// CanInteract.
        /// </summary>
        private List<WrapContentViewPagerFragmentAdapter.FragmentInfo> GetLayoutFragments()
        {
            return new List<WrapContentViewPagerFragmentAdapter.FragmentInfo>()
            {
                new WrapContentViewPagerFragmentAdapter.FragmentInfo()
                {
                    FragmentType = typeof (PersonalDashboardDataFragmentTablet),
                    Title = "Data",
                    ViewModel = ViewModel.DataVM
                },
                new WrapContentViewPagerFragmentAdapter.FragmentInfo()
                {
                    FragmentType = typeof (PersonalDashboardVoiceFragmentTablet),
                    Title = "Voice",
                    ViewModel = ViewModel.VoiceVM
                },
                new WrapContentViewPagerFragmentAdapter.FragmentInfo()
                {
                    FragmentType = typeof (PersonalDashboardSmsFragmentTablet),
                    Title = "SMS",
                    ViewModel = ViewModel.SmsVM
                }
            };
        }

        /// <summary>
        /// SetupWithViewPager creates one tab per page. Margins and colours are applied before the
        /// three extra tabs are added, so only the real tabs get them.
        /// </summary>
        private void SetupTabLayoutViewPager(ViewPager viewPager, TabLayout tabLayout)
        {
            viewPager.Adapter = new WrapContentViewPagerFragmentAdapter(Activity, ChildFragmentManager,
                GetLayoutFragments());

            tabLayout.SetupWithViewPager(viewPager);
            AddMarginTabLayout(tabLayout);
            // Indexes 3 to 5 must equal the positions the new tabs take after the three page tabs.
            AddHiddenTab(tabLayout, 3);
            AddHiddenTab(tabLayout, 4);
            AddHiddenTab(tabLayout, 5);
        }

        /// <summary>
        /// Appends an empty tab and hides its view. The view is found at the given index in the tab
        /// strip, the TabLayout's first child.
        /// </summary>
        private void AddHiddenTab(TabLayout tabLayout, int index)
        {
            tabLayout.AddTab(tabLayout.NewTab());
            var item = (BundleTypeTabs.GetChildAt(0) as LinearLayout).GetChildAt(index);
            item.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Tabs whose panel cannot be viewed get tealblue text, taken from the tab view's second
        /// child. Every tab gets a 4 dp margin on each side; at a density of 2, that is 8 px.
        /// </summary>
        private void AddMarginTabLayout(TabLayout tabLayout)
        {
            for (var i = 0; i < tabLayout.TabCount; i++)
            {
                var tab = ((ViewGroup) tabLayout.GetChildAt(0)).GetChildAt(i) as TabLayout.TabView;
                if (!CanInteract(i))
                {
                    var tabTextView = tab.GetChildAt(1) as TextView;
                    tabTextView.SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.tealblue)));
                }

                var tabMargin = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics);
                var marginLayoutParams = tab.LayoutParameters as ViewGroup.MarginLayoutParams;
                marginLayoutParams.SetMargins(tabMargin, tabMargin, tabMargin, tabMargin);
                tab.RequestLayout();
            }
        }

        /// <summary>
        /// Indexes 0 to 2 defer to each panel's CanView; the hidden tabs 3 to 5 always allow
        /// interaction. Any other index throws.
        /// </summary>
        private bool CanInteract(int tabIndex)
        {
            switch (tabIndex)
            {
                case 0 : return ViewModel.DataVM.CanView;
                case 1 : return ViewModel.VoiceVM.CanView;
                case 2 : return ViewModel.SmsVM.CanView;
                case 3 :
                case 4 :
                case 5 : return true;
                default : throw new ArgumentOutOfRangeException($"{nameof(CanInteract)} does not have a tab at index {tabIndex}");
            }
        }

        /// <summary>
        /// Returns the first index from position whose tab can be viewed, capped at 3. For example,
        /// with Data and Voice blocked and SMS viewable, 0 fails, the recursion from 1 yields 2,
        /// and 2 passes. With all three blocked, it reaches 3, which always passes.
        /// </summary>
        private int StartingTab(int position = 0)
        {
            for (; position < 4 && !CanInteract(position); position++, position = StartingTab(position)) { }
            return position;
        }
    }
}

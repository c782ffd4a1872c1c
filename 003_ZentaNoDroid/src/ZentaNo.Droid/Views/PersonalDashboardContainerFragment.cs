/*
 * Hosts a dashboard that pages between Data, Voice and SMS child fragments with a tab strip and
 * refuses tabs whose bundle the subscriber cannot view. Nothing is built until the view model
 * raises VoiceVMDataLoaded. That handler fills the ViewPager, links the tabs, greys and spaces
 * them, adds three hidden tabs and may show an upgrade popup. It then either shows a no-data
 * message or reveals the tabs and moves to the remembered tab. Tab taps go through CheckTabState,
 * which uses CanInteract to accept the tab or snap back to _currentTab, and StartingTab finds the
 * first viewable tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Adapters;
using ZentaNo.Droid.ModalPopups;
using ZentaNo.ViewModels;
using MvvmCross.Platform;
using static ZentaNo.Droid.Adapters.WrapContentViewPagerFragmentAdapter;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.container, false)]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.content_frame, false)]
    [Register ("zentano.droid.views.PersonalDashboardContainerFragment")]
    public class PersonalDashboardContainerFragment : BaseFragment<PersonalDashboardContainerViewModel>
    {

		private TabLayout _bundleTypeTabs;

        private ViewPager _bundleTypeViewPager;

        private TextView _noDataMessage;

        private ScrollView _scrollView;
        #region DashboardBundleTypeTabs
        private TabLayout BundleTypeTabs => FindElementActivity(ref _bundleTypeTabs, Resource.Id.bundletype_tabs);
        private ViewPager BundleTypeViewPager => FindElementActivity(ref _bundleTypeViewPager, Resource.Id.bundletype_viewpager);
        private TextView NoDataMessage => FindElementActivity(ref _noDataMessage, Resource.Id.noDataMessage);
        private ScrollView ScrollView => FindElementActivity(ref _scrollView, Resource.Id.scrollView);
        #endregion

        private View _view;
        public static bool IsPieVoice { get; set; } = true;
        public static bool IsPieData { get; set; } = true;
        public static bool IsPieSms { get; set; } = true;
        public static bool IsPieWifi { get; set; } = true;
        /// <summary>
        /// Index of the last tab that CheckTabState accepted; it starts at 0 and is where a refused
        /// tap returns.
        /// </summary>
        private int _currentTab;

        protected override int FragmentId => Resource.Layout.personal_dashboard_container;

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The inflated root is kept because SetupTabLayoutViewPager takes its Context for the
            // pager adapter.
            _view = base.OnCreateView(inflater, container, savedInstanceState);
            return _view;
		}

        private void ShowUpgradeNotification()
        {
            var purpleNotificationModalPopup = new PurpleNotificationModalPopup(Activity, "You are due for an upgrade!", -1);
            purpleNotificationModalPopup.Show();
        }

		public override void OnResume()
		{
            base.OnResume();
            ViewModel.InForeGround = true;
            ViewModel.IsViewLoading = true;
            ViewModel.VoiceVMDataLoaded += ViewModel_VoiceVMDataLoaded;

            // Tab listeners are attached here only when the tabs are already shown; otherwise
            // ViewModel_VoiceVMDataLoaded attaches them after building the tabs.
            if(BundleTypeTabs.Visibility == ViewStates.Visible)
            {
                BundleTypeTabs.TabReselected += BundleTypeTabs_TabReselected;
                BundleTypeTabs.TabSelected += BundleTypeTabs_TabSelected;
            }
        }

        public override void OnPause()
        {
            // All three handlers are removed before base.OnPause, so no tab or data event reaches
            // the fragment while it is paused.
            ViewModel.VoiceVMDataLoaded -= ViewModel_VoiceVMDataLoaded;
            BundleTypeTabs.TabReselected -= BundleTypeTabs_TabReselected;
            BundleTypeTabs.TabSelected -= BundleTypeTabs_TabSelected;
            base.OnPause();
        }

        private void BundleTypeTabs_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            int tabPosition = e.Tab.Position;
            CheckTabState(tabPosition);
        }

        private void BundleTypeTabs_TabReselected(object sender, TabLayout.TabReselectedEventArgs e)
        {
            int tabPosition = e.Tab.Position;
            CheckTabState(tabPosition);
        }

        /// <summary>
        /// A tap on a viewable tab moves the pager without reselecting the tab the user just
        /// picked. A tap on a greyed tab sends the pager and strip back to _currentTab, and its
        /// Select raises TabSelected again with that position.
        /// </summary>
        private void CheckTabState(int tabPosition)
        {
            if (CanInteract(tabPosition))
            {
                NavigateToTab(tabPosition, true);
                _currentTab = tabPosition;
            }
            else
            {
                NavigateToTab(_currentTab);
            }
        }

        private void NavigateToTab(int currentTab, bool withOutTab = false)
        {
            // Data is not used as is: it is replaced by StartingTab(), the first viewable tab from
            // Data onward, so if Data cannot be viewed the pager goes to the next tab that can.
            var tab = currentTab == (int)DashboardBundleType.Data ? StartingTab() : currentTab;
            
            BundleTypeViewPager.SetCurrentItem(tab, false);
            // withOutTab is true when the user has already selected the tab, so Select is called
            // only when the strip must follow the pager.
            if (!withOutTab)
            {
                BundleTypeTabs.GetTabAt(tab).Select();
            }
            if(ScrollView != null)
            {
                // Each change of tab scrolls the page back to the top.
                ScrollView.ScrollTo(0, 0);
            }
        }

        private async void ViewModel_VoiceVMDataLoaded(object sender, EventArgs e)
        {
            // The pager and tabs are built only here, once per load event.
            SetupTabLayoutViewPager(BundleTypeViewPager, BundleTypeTabs);

            if (ViewModel.IsEligibleToUpgrade)
            {
               ShowUpgradeNotification();
            }

            int tab = StartingTab();
            // If the first viewable tab found from Data is DataPackageWifi or a later index, the
            // no-data message is shown, and the pager and scroll view are hidden instead of the
            // tabs being revealed.
            if (tab >= (int)DashboardBundleType.DataPackageWifi)
            {
                NoDataMessage.Visibility = ViewStates.Visible;
                BundleTypeViewPager.Visibility = ViewStates.Gone;
                ScrollView.Visibility = ViewStates.Gone;
            }
            else
            {
                // The pager is set to item 5 and then item 6, twice with a 100 ms wait between,
                // before NavigateToTab moves it to _currentTab; the tab strip and scroll view are
                // shown only after another 100 ms.
                BundleTypeViewPager.SetCurrentItem(5, false);
                BundleTypeViewPager.SetCurrentItem(6, false);
                await System.Threading.Tasks.Task.Delay(100);
                BundleTypeViewPager.SetCurrentItem(5, false);
                BundleTypeViewPager.SetCurrentItem(6, false);
                NavigateToTab(_currentTab);
                await System.Threading.Tasks.Task.Delay(100);
                BundleTypeTabs.Visibility = ViewStates.Visible;
                ScrollView.Visibility = ViewStates.Visible;
            }
            // These subscriptions are made in both branches, after the tabs exist.
            BundleTypeTabs.TabReselected += BundleTypeTabs_TabReselected;
            BundleTypeTabs.TabSelected += BundleTypeTabs_TabSelected;

            // Clears the busy flag once either the dashboard or the no-data message is in place.
            ViewModel.IsBusy = false;
        }

		/// <summary>
		/// The list order gives pager positions 0, 1 and 2 to Data, Voice and SMS, each paired with
		/// its child view model.
		/// </summary>
		private System.Collections.Generic.List<WrapContentViewPagerFragmentAdapter.FragmentInfo> GetLayoutFragments()
		{
			var fragments = new List<WrapContentViewPagerFragmentAdapter.FragmentInfo>();

			fragments.Add(new WrapContentViewPagerFragmentAdapter.FragmentInfo
			{
				FragmentType = typeof(PersonalDashboardDataFragment),
				Title = "Data",
                ViewModel = ViewModel.DataVM
			});
			fragments.Add(new WrapContentViewPagerFragmentAdapter.FragmentInfo
			{
				FragmentType = typeof(PersonalDashboardVoiceFragment),
				Title = "Voice",
				ViewModel = ViewModel.VoiceVM
			});
            fragments.Add(new WrapContentViewPagerFragmentAdapter.FragmentInfo
            {
                FragmentType = typeof(PersonalDashboardSmsFragment),
                Title = "SMS",
                ViewModel = ViewModel.SmsVM
            });

			return fragments;
		}

		void SetupTabLayoutViewPager (ViewPager viewPager, TabLayout tabLayout)
        {
			viewPager.Adapter = new WrapContentViewPagerFragmentAdapter(_view.Context, ChildFragmentManager, GetLayoutFragments());
       
			// SetupWithViewPager creates one tab per adapter page, so the greying and margins
			// below apply only to those three tabs, before the hidden tabs are added.
			tabLayout.SetupWithViewPager(viewPager);
            AddMarginTabLayout(tabLayout);
            // The three extra tabs give the strip indices 3 to 5 for the other bundle types; each
            // is added and then hidden so the user cannot tap it.
            AddHiddenTab(tabLayout, 3); //Data Wifi
            AddHiddenTab(tabLayout, 4); //MMS Wifi
            AddHiddenTab(tabLayout, 5); //Wifi Non Wifi
		}

        private void AddHiddenTab(TabLayout tabLayout, int index)
        {
            // A new tab goes to the end, so index must equal the previous TabCount for the hidden
            // view to be the one just added; the lookup uses the _bundleTypeTabs field rather than
            // the tabLayout argument.
            tabLayout.AddTab(tabLayout.NewTab());
            ((((_bundleTypeTabs.GetChildAt(0) as ViewGroup) ?? null) as LinearLayout).GetChildAt(index)).Visibility = ViewStates.Gone;
        }

        private void AddMarginTabLayout(TabLayout tabLayout)
        {
            for (int i = 0; i < tabLayout.TabCount; i++)
            {
                var tab = ((ViewGroup)tabLayout.GetChildAt(0)).GetChildAt(i) as TabLayout.TabView;
                if (!CanInteract(i))
                {
                    var tabNameTextView = tab.GetChildAt(1) as TextView;
                    // Tabs the subscriber cannot view keep their place but get button_grey label
                    // text; CheckTabState refuses them when tapped.
                    tabNameTextView.SetTextColor(new Color(Android.Support.V4.Content.ContextCompat.GetColor(this.Context, Resource.Color.button_grey)));
                }
                //If you're reading this and wondering why this number was chosen because imo it's odd
                //You can see something like that in the XML where things are odly spaced and stuff 
                //tl;dr trust me this is the prefered margin between
                var marginBetween = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 4, Resources.DisplayMetrics);
                
                (tab.LayoutParameters as ViewGroup.MarginLayoutParams).SetMargins(
                     marginBetween, marginBetween, marginBetween, marginBetween);

                // The 4 dp margin is converted to pixels for the screen, e.g. 8 px at a density of
                // 2, and set on all four sides before a new layout pass is requested.
                tab.RequestLayout();
            }
        }

        /// <summary>
        /// Checks if the bundletype at the tabIndex has a product attached and if the bundle has a remaining balance (not 0)
        /// Note: Means a subscriber has data, SMS or voice bundle, and that the balance is greater than 0
        /// </summary>
        /// <param name="tabIndex">See Enum DashboardBundleType for index layout </param>
        /// <returns></returns>
        private bool CanInteract(int tabIndex)
        {
            // Any index outside the six listed types throws ArgumentOutOfRangeException; the Wifi,
            // SMSMMS and DataPackageWifi types are always viewable.
            switch (tabIndex)
            {
                case (int)DashboardBundleType.Data:
                    return ViewModel.DataVM.CanView;
                case (int)DashboardBundleType.Voice:
                    return ViewModel.VoiceVM.CanView;
                case (int)DashboardBundleType.SMS:
                    return ViewModel.SmsVM.CanView;
                case (int)DashboardBundleType.Wifi: //Wifi
                case (int)DashboardBundleType.SMSMMS: //MMS 
                case (int)DashboardBundleType.DataPackageWifi: //Wifi
                    return true;
                default:
                    throw new ArgumentOutOfRangeException($"{nameof(CanInteract)} does not have a tab at index {tabIndex}");
            }
        }

        /// <summary>
        /// Finds the first tab from the given position that the subscriber can interact with
        /// </summary>
        /// <param name="position">See Enum DashboardBundleType for index layout </param>
        /// <returns></returns>
        private int StartingTab(int position = (int) DashboardBundleType.Data)
        {
            // Walks forward while the tab cannot be viewed and stops at None. Each step adds one
            // and recurses from the new position, which returns the same first viewable index a
            // plain loop would. E.g. if Data and Voice cannot be viewed but SMS can, the call from
            // Data returns SMS.
            for (;position < (int)DashboardBundleType.None && !CanInteract(position); 
                position++, position = StartingTab(position))
            {
                
            }
            return position;
        }
    }
}

/*
 * Shows the current bill in the tablet layout. It makes sure the navigation pane holds a
 * MyBillNavigationFragmentTablet. Once the view model reports account data loaded, it builds a row
 * of month tabs, fills the pager with an invoice-overview page and selects a month. Month tab
 * events are wired only between OnResume and OnPause. Each tab's position is passed to the view
 * model as an index into FinancialAccountSummary, so tab order must match that list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V4.View;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Adapters;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Views;
using ZentaNo.ViewModels;
using ZentaNo.Droid.ModalPopups;
using static Android.Support.V4.View.ViewPager;
using static Android.Support.V7.Widget.RecyclerView;

namespace ZentaNo.Droid.Views
{
    /* Tablet */
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.FragmentContainerTablet)]
    [Register("zentano.droid.views.CurrentBillFragmentTablet")]
    public class CurrentBillFragmentTablet : BaseFragment<CurrentBillViewModel>
    {
        ViewPager _viewPager;
        TabLayout _tabLayout;
        TabLayout _monthTabLayout;
        View _view;

        protected override int FragmentId => Resource.Layout.current_bill_fragment;

        protected override bool CanBindHud => false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            // Looks at what the navigation pane holds now; an empty pane gives null, which also
            // fails the type test, so the pane is filled on first show too.
            var currentBillFragment =
                Activity.SupportFragmentManager.FindFragmentById(Resource.Id.NavigationListView);
            if (currentBillFragment?.GetType() != typeof(MyBillNavigationFragmentTablet))
            {
                // Passes 1 to the navigation fragment, where the account-total and product-wallet
                // screens pass 0; all three use the same tag, lhsMyBillNav.
                FragmentManager.BeginTransaction().Replace(NavigationFrame, new MyBillNavigationFragmentTablet(1),
                    "lhsMyBillNav").Commit();
            }
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The views kept here are used later by the event handlers, which run only after
            // OnResume.
            _view = base.OnCreateView(inflater, container, savedInstanceState);
            _viewPager = _view.FindViewById<ViewPager>(Resource.Id.ViewPager);
            _tabLayout = _view.FindViewById<TabLayout>(Resource.Id.TabLayout);
            _monthTabLayout = _view.FindViewById<TabLayout>(Resource.Id.MonthTabLayout);
            return _view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Subscribing here and unsubscribing in OnPause keeps one handler per event across
            // repeated resumes; without the removal, each resume would add another handler and
            // every event would run several times.
            ViewModel.AccountDataLoaded += ViewModel_AccountDataLoaded;
            _monthTabLayout.TabSelected += MonthTabLayout_TabSelected;
            _monthTabLayout.TabReselected += MonthTabLayout_TabReselected;
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel.AccountDataLoaded -= ViewModel_AccountDataLoaded;
            _monthTabLayout.TabSelected -= MonthTabLayout_TabSelected;
            _monthTabLayout.TabReselected -= MonthTabLayout_TabReselected;
        }

        private async void ViewModel_AccountDataLoaded(object sender, System.EventArgs e)
        {
            // Month tabs are built first so that GetTabAt further down has tabs to select.
            SetupMonthTabLayout();


            TabLayout.Tab tabLayoutChild;

            if (_viewPager != null)
            {
                var listFragmentInfo = CreateView();

                WrapContentViewPagerFragmentAdapter viewpagerFragmentAdapter =
                    new WrapContentViewPagerFragmentAdapter(_view.Context, ChildFragmentManager, listFragmentInfo);

                // The adapter gets the single page from CreateView, hosted through
                // ChildFragmentManager so the page belongs to this fragment.
                _viewPager.Adapter = viewpagerFragmentAdapter;
                // SetupWithViewPager makes the tab layout take its tabs from the adapter's page
                // titles, so margins are applied after this call, once those tab views exist.
                _tabLayout.SetupWithViewPager(_viewPager);
                AddMarginTabLayout(_tabLayout);

            }

            ShowUnpaidBillNotification(Activity);
            // After a 75 ms pause, selecting index 5 fires MonthTabLayout_TabSelected (or
            // TabReselected if it is already selected), which passes 5 to the view model; with the
            // labels from SetupMonthTabLayout, that tab reads the month before the current one.
            await System.Threading.Tasks.Task.Delay(75);

            tabLayoutChild = _monthTabLayout.GetTabAt(5);
            tabLayoutChild.Select();
            
        }

        private void AddMarginTabLayout(TabLayout tabLayout)
        {
            for (int i = 0; i < tabLayout.TabCount; i++)
            {
                // The tab layout's first child is the strip that holds one view per tab, so child
                // i is tab i.
                TabLayout.TabView tab = (TabLayout.TabView)((ViewGroup)tabLayout.GetChildAt(0)).GetChildAt(i);
                // Converts 4 dp to pixels for this screen; at a density of 2.0 this gives 8, and
                // the cast drops any fraction.
                var px = (int) Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 4f,
                    Resources.DisplayMetrics);
                var p = (ViewGroup.MarginLayoutParams) tab.LayoutParameters;
                p.SetMargins(px, px, px, px);
                tab.RequestLayout();
            }
        }

        /// <summary>
        /// A count of 1 gets the singular text and returns early; a count of 3 reads "3 Unpaid
        /// bills"; a count of zero or less, or a null view model, shows nothing.
        /// </summary>
        public void ShowUnpaidBillNotification(Android.Content.Context context)
        {
            if (ViewModel != null)
            {
                var billDetails = ViewModel.BillingDetail;
                if (billDetails.NumberOfUnpaidBills == 1)
                {
                    PinkNotificationModalPopup modalPopup = new PinkNotificationModalPopup(context,
                        "1 Unpaid bill", -1);
                    modalPopup.Show();
                    return;
                }

                if (billDetails.NumberOfUnpaidBills > 1)
                {
                    PinkNotificationModalPopup modalPopup = new PinkNotificationModalPopup(context,
                        $"{billDetails.NumberOfUnpaidBills} Unpaid bills", -1);
                    modalPopup.Show();
                }
            }
        }
        private List<WrapContentViewPagerFragmentAdapter.FragmentInfo> CreateView()
        {
            List<WrapContentViewPagerFragmentAdapter.FragmentInfo> listFragmentInfo = new List<WrapContentViewPagerFragmentAdapter.FragmentInfo>();

            listFragmentInfo.Add(new WrapContentViewPagerFragmentAdapter.FragmentInfo
            {
                FragmentType = typeof(CurrentBillOverviewFragmentTablet),
                Title = "Invoice Overview",
                ViewModel = ViewModel.OverviewVM,
            });

            return listFragmentInfo;
        }

        private void SetupMonthTabLayout()
        {
            // Tab x is labelled with the month x-6 months from now. With six summaries, the labels
            // run from six months ago (x = 0) to last month (x = 5); a seventh summary would be
            // the current month.
            for (int x = 0; x < ViewModel.FinancialAccountSummary.Count; x++)
            {
                _monthTabLayout.AddTab(_monthTabLayout.NewTab().SetText(
                    DateTime.Now.AddMonths(
                        -(6 - x))
                        .ToString("MMM")));
            }
        }

        private void MonthTabLayout_TabSelected(
            object sender,
            Android.Support.Design.Widget.TabLayout.TabSelectedEventArgs e)
        {
            // Runs ItemSelected with the position and stores the matching summary; the position
            // indexes FinancialAccountSummary directly.
            var position = e.Tab.Position;
            ViewModel.ItemSelected.Execute(position);
            ViewModel.SelectedMonthSummary = ViewModel.FinancialAccountSummary[position];
        }

        private void MonthTabLayout_TabReselected(
            object sender,
            Android.Support.Design.Widget.TabLayout.TabReselectedEventArgs e)
        {
            // Reselecting only reruns ItemSelected and leaves SelectedMonthSummary as the earlier
            // selection set it.
            var position = e.Tab.Position;
            ViewModel.ItemSelected.Execute(position);
        }
    }
}

/*
 * Shows the current bill, with a row of month tabs above a pager of bill pages. Nothing is filled
 * in until the view model raises AccountDataLoaded. That event is subscribed in OnResume and
 * removed in OnPause. The handler then builds one month tab per financial account summary,
 * attaches the pager adapter and its tabs, and shows any unpaid-bill popup. After a short delay it
 * selects month tab 5. Selecting a month tab passes its position to the view model's ItemSelected
 * command and picks the summary at that index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.Droid.Adapters;
using ZentaNo.Droid.ModalPopups;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.ContentFrame, true)]
    [Register("zentano.droid.views.CurrentBillFragment")]
    public class CurrentBillFragment : BaseFragment<CurrentBillViewModel>
    {
        /// <summary>
        /// The view references are captured in OnCreateView and used later by the data-loaded
        /// handler and the tab events, so they must be set before OnResume.
        /// </summary>
        ViewPager _viewPager;
        TabLayout _tabLayout;
        TabLayout _monthTabLayout;
        View _view;
        
        protected override int FragmentId => Resource.Layout.CurrentBillView;

        protected override bool CanBindHud => false;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = base.OnCreateView(inflater, container, savedInstanceState);
            _viewPager = _view.FindViewById<ViewPager>(Resource.Id.viewPager);
            _tabLayout = _view.FindViewById<TabLayout>(Resource.Id.tabs);

            _monthTabLayout = _view.FindViewById<TabLayout>(Resource.Id.monthTabs);

            return _view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Subscribing here and removing the same handlers in OnPause keeps the view model and
            // tab layout from calling into a paused fragment, and avoids double handlers after
            // repeated resumes.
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

        /// <summary>
        /// This is an async void event handler, so nothing awaits it. The tab selection after the
        /// delay runs on a later turn of the UI loop.
        /// </summary>
        async void ViewModel_AccountDataLoaded (object sender, EventArgs e)
        {
            SetupMonthTabLayout();

            if (_viewPager != null)
            {
                // The pager gets its pages from CreateView, and the child fragment manager makes
                // the page fragments children of this fragment.
                var frgAdapter = new WrapContentViewPagerFragmentAdapter(_view.Context, ChildFragmentManager, CreateView());
                _viewPager.Adapter = frgAdapter;
				_tabLayout.SetupWithViewPager(_viewPager);
                AddMarginTabLayout(_tabLayout);
			}
            ShowUnpaidBillNotification(Activity);

            // After a 75 ms wait, tab index 5 is selected. With six summaries this is the last
            // tab, labelled one month back. Selecting it runs MonthTabLayout_TabSelected.
            await Task.Delay(75);
            TabLayout.Tab tabButton = _monthTabLayout.GetTabAt(5);
            tabButton.Select();
        }

        /// <summary>
        /// Gives every tab a 4 dp margin on all sides. The tab views are children of the
        /// TabLayout's first child, the tab strip, and are reached there by index. On a 2.0 density
        /// screen, 4 dp becomes 8 px.
        /// </summary>
        void AddMarginTabLayout(TabLayout tabLayout)
        {
            for (int i = 0; i < tabLayout.TabCount; i++)
            {
                ViewGroup vg = (ViewGroup)tabLayout.GetChildAt(0);
                TabLayout.TabView tabView = vg.GetChildAt(i) as TabLayout.TabView;

                int spacing = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics);
                ((ViewGroup.MarginLayoutParams)tabView.LayoutParameters).SetMargins(spacing, spacing, spacing, spacing);
                tabView.RequestLayout();
            }
        }

        /// <summary>
        /// Zero unpaid bills shows nothing. One shows the singular "1 Unpaid bill", and a count of
        /// 3 shows "3 Unpaid bills".
        /// </summary>
        public void ShowUnpaidBillNotification(Context context)
        {
            if (ViewModel != null)
            {
                var billing = ViewModel.BillingDetail;
                if (billing.NumberOfUnpaidBills == 1)
                {
                    var modal = new PinkNotificationModalPopup(context, "1 Unpaid bill", -1);
                    modal.Show();
                }

                if (billing.NumberOfUnpaidBills > 1)
                {
                    var modal = new PinkNotificationModalPopup(context, string.Format("{0} Unpaid bills", billing.NumberOfUnpaidBills), -1);
                    modal.Show();
                }
            }
        }

        /// <summary>
        /// Builds the pager's page list, which holds one overview page backed by the view model's
        /// OverviewVM.
        /// </summary>
        List<WrapContentViewPagerFragmentAdapter.FragmentInfo> CreateView()
        {
            var mFragmentTags = new List<WrapContentViewPagerFragmentAdapter.FragmentInfo>();

            var overviewFragmentInfo = new WrapContentViewPagerFragmentAdapter.FragmentInfo
            {
                FragmentType = typeof(CurrentBillOverviewFragment),
                Title = "Invoice Overview",
                ViewModel = ViewModel.OverviewVM

            };
            mFragmentTags.Add(overviewFragmentInfo);

            return mFragmentTags;
        }

        /// <summary>
        /// Tab i is labelled with the short month name of the current month minus (6 - i). With six
        /// summaries, i = 0 is six months back and i = 5 is one month back.
        /// </summary>
        void SetupMonthTabLayout()
        {
            for (int i = 0; i < ViewModel.FinancialAccountSummary.Count; i++)
                _monthTabLayout.AddTab(_monthTabLayout.NewTab().SetText(DateTime.Now.AddMonths(-(6 - i)).ToString("MMM")));
        }

        /// <summary>
        /// The tab position serves both as the command argument and as the index into
        /// FinancialAccountSummary, so the tabs must stay in the same order as the summaries.
        /// </summary>
        void MonthTabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            var selectedItem = e.Tab.Position;
            ViewModel.ItemSelected.Execute(selectedItem);
            ViewModel.SelectedMonthSummary = ViewModel.FinancialAccountSummary[selectedItem];
        }

        /// <summary>
        /// Reselecting a tab runs the command again but leaves SelectedMonthSummary unchanged.
        /// </summary>
        void MonthTabLayout_TabReselected(object sender, TabLayout.TabReselectedEventArgs e)
        {
            var selectedItem = e.Tab.Position;
            ViewModel.ItemSelected.Execute(selectedItem);
        }
    }
}

/*
 * Main logged-in host activity. It opens the slide-out menu on first launch, builds five tabs and
 * routes tab taps to view-model navigation. OnFragmentChanged closes the loop: each fragment shown
 * by the cached-fragment host is mapped back to a tab, and the tab icons and text are switched
 * between active and inactive styles. _previousTab remembers which tab to reset next. The flow is:
 * tab tap → SetAndOpenTabPosition → view model → fragment change → tab highlight.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using ZentaNo.Droid.Interfaces;
using ZentaNo.ViewModels;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait,
       WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden, Name = "zentano.droid.views.LoggedInTabActivity")]
    public class LoggedInTabActivity : BaseLoggedCachingFragmentActivity<LoggedInTabViewModel>, IDrawerActivity
    {
        /// <summary>
        /// Starts as Dashboard, the enum's zero value, so the first fragment change resets
        /// Dashboard to inactive before activating the mapped tab.
        /// </summary>
        LoggedInTab _previousTab;

        protected override int ContentLayoutId => Resource.Layout.activity_logged_in_tabbed;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Title = string.Empty;

            if (bundle == null) // Only start show on launch
            {
                ViewModel.ShowMenu();
            }

            // Runs on every creation, including recreation from saved state. It ends by navigating
            // to Dashboard directly, because the tab listeners are attached later, in OnResume.
            SetupTabLayout();
        }

        public override void OnFragmentChanged(MvvmCross.Droid.Shared.Caching.IMvxCachedFragmentInfo fragmentInfo)
        {
            base.OnFragmentChanged(fragmentInfo);

            // The menu fragment shares the content frame but is not a tab, so showing it leaves
            // the current highlight unchanged.
            if (fragmentInfo.FragmentType != typeof(SlideOutMenuFragment))
            {
                SetCurrentActiveTabIcon(MapFragmentTypeToTab(fragmentInfo.FragmentType));
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // The toolbar home button opens the drawer from the start edge instead of
                    // acting as up navigation.
                    DrawerLayout.OpenDrawer(Android.Support.V4.View.GravityCompat.Start);
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Enum values double as tab positions, so these calls must stay in enum order 0 to 4 for
        /// each new tab to land at its own index.
        /// </summary>
        private void SetupTabLayout()
        {
            CreateGlobalNavTabWithText((int)LoggedInTab.Dashboard, Resource.Layout.tab_item_layout, Resource.Drawable.nav_dashboard_inactive, Resource.String.nav_dashboard);
            CreateGlobalNavTabWithText((int)LoggedInTab.Products, Resource.Layout.tab_item_layout, Resource.Drawable.nav_personal_inactive, Resource.String.nav_personal);
            CreateGlobalNavTabWithText((int)LoggedInTab.Accounts, Resource.Layout.tab_item_layout, Resource.Drawable.nav_accounts_inactive, Resource.String.nav_accounts);
            CreateGlobalNavTabWithText((int)LoggedInTab.GetHelp, Resource.Layout.tab_item_layout, Resource.Drawable.nav_help_inactive, Resource.String.nav_help);
            CreateGlobalNavTabWithText((int)LoggedInTab.Shop, Resource.Layout.tab_item_layout, Resource.Drawable.nav_shop_inactive, Resource.String.nav_shop);

            SetAndOpenTabPosition((int)LoggedInTab.Dashboard);
        }

        /// <summary>
        /// When index equals _previousTab, the tab is set inactive and then active again, so it
        /// ends up highlighted.
        /// </summary>
        private void SetCurrentActiveTabIcon(LoggedInTab index)
        {
            SetTabAsInactive(_previousTab);
            SetTabAsActive(index);

            _previousTab = index;
        }

        /// <summary>
        /// Shop and TrackIssue have no case here, so neither is ever highlighted.
        /// </summary>
        private void SetTabAsActive(LoggedInTab currentTab)
        {
            switch (currentTab)
            {
                case LoggedInTab.Dashboard: UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.nav_dashboard_active, true); break;
                case LoggedInTab.Products: UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.nav_personal_active, true); break;
                case LoggedInTab.Accounts: UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.nav_accounts_active, true); break;
                case LoggedInTab.GetHelp: UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.nav_help_active, true); break;
            }
        }

        private void SetTabAsInactive(LoggedInTab previousTab)
        {
            switch (previousTab)
            {
                case LoggedInTab.Dashboard: UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.nav_dashboard_inactive, false); break;
                case LoggedInTab.Products: UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.nav_personal_inactive, false); break;
                case LoggedInTab.Accounts: UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.nav_accounts_inactive, false); break;
                case LoggedInTab.GetHelp: UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.nav_help_inactive, false); break;
            }
        }

        /// <summary>
        /// Shop runs a command instead of showing a view model in the tab content. TrackIssue and
        /// any other index fall through and do nothing.
        /// </summary>
        protected override void SetAndOpenTabPosition(int index)
        {
            switch ((LoggedInTab)index)
            {
                case LoggedInTab.Dashboard: ViewModel.ShowGlobalNavigation<DashboardViewModel>(); break;
                case LoggedInTab.Accounts: ViewModel.ShowGlobalNavigation<MyBillViewModel>(); break;
                case LoggedInTab.Products: ViewModel.ShowGlobalNavigation<MyProductsViewModel>(); break;
                case LoggedInTab.GetHelp: ViewModel.ShowGlobalNavigation<GetHelpViewModel>(); break;
                case LoggedInTab.Shop: ViewModel.NavigateToShopCommand.Execute(); break;
            }
        }

        /// <summary>
        /// Fragment types not listed return _previousTab, which keeps the last tab highlighted.
        /// TrackMenuFragment maps to TrackIssue, which has no active or inactive case. For example,
        /// with Dashboard highlighted, showing it resets Dashboard to inactive, highlights nothing
        /// and stores TrackIssue, so the next change has nothing to reset.
        /// </summary>
        private LoggedInTab MapFragmentTypeToTab(Type fragment)
        {
            if (fragment == typeof(GetHelpFragment)) return LoggedInTab.GetHelp;
            if (fragment == typeof(TrackMenuFragment)) return LoggedInTab.TrackIssue;
            if (fragment == typeof(MyProductsFragment) ||
                fragment == typeof(PersonalDashboardContainerFragment)) return LoggedInTab.Products;

            if (fragment == typeof(MyBillFragment)) return LoggedInTab.Accounts;
            if (fragment == typeof(DashboardFragment) ||
                fragment == typeof(TutorialFragment)) return LoggedInTab.Dashboard;

            return _previousTab;
        }

        /// <summary>
        /// The values are tab positions; TrackIssue, at 5, lies past the five tabs created.
        /// </summary>
        enum LoggedInTab
        {
            Dashboard = 0,
            Products = 1,
            Accounts = 2,
            GetHelp = 3,
            Shop = 4,
            TrackIssue = 5
        }
    }
}

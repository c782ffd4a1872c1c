/*
 * Logged-in host activity for the ONNET variant, structured like the main logged-in activity. It
 * shows the menu on first launch, builds five tabs and maps each fragment change back to a tab
 * highlight through _previousTab. Unlike that activity, it runs view-model commands for the
 * Accounts and Products tabs, gives TrackIssue active and inactive icons, and forwards
 * connectivity changes to the view model while resumed. Tab listeners come from the base class's
 * OnResume, which runs here before the connectivity subscription.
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
       WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden, Name = "zentano.droid.views.ONNETTabActivity")]
    public class ONNETTabActivity : BaseLoggedCachingFragmentActivity<ONNETTabViewModel>, IDrawerActivity
    {
        /// <summary>
        /// Starts as Dashboard, the zero value, so the first fragment change resets Dashboard
        /// before highlighting the mapped tab.
        /// </summary>
        OnnetTabType _previousTab;

        protected override int ContentLayoutId => Resource.Layout.activity_onnet_tabbed;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Title = string.Empty;

            if (bundle == null) // Only start show on launch
            {
                ViewModel.ShowMenu();
            }

            // Runs on every creation and navigates to Dashboard directly, since tab listeners are
            // not yet attached at this point.
            SetupTabLayout();
        }

        public override void OnFragmentChanged(MvvmCross.Droid.Shared.Caching.IMvxCachedFragmentInfo fragmentInfo)
        {
            base.OnFragmentChanged(fragmentInfo);

            // The menu fragment is not a tab, so showing it leaves the highlight unchanged.
            if (fragmentInfo.FragmentType != typeof(SlideOutMenuFragment))
            {
                SetCurrentActiveTabIcon(MapFragmentTypeToTab(fragmentInfo.FragmentType));
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // This pairs with the unsubscribe in OnPause, so exactly one connectivity handler is
            // attached while the activity is visible.
            ViewModel.NavigatedAway = false;
            ViewModel.ConnectivityService.ConnectivityChanged += ViewModel.ConnectivityChanged;
        }

        protected override void OnPause()
        {
            base.OnPause();
            ViewModel.ConnectivityService.ConnectivityChanged -= ViewModel.ConnectivityChanged;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // The home button opens the drawer from the start edge.
                    DrawerLayout.OpenDrawer(Android.Support.V4.View.GravityCompat.Start);
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void SetupTabLayout()
        {
            // Enum values are tab positions, so these calls must run in order 0 to 4 for each tab
            // to land at its index.
            CreateGlobalNavTabWithText((int)OnnetTabType.Dashboard, Resource.Layout.tab_item_layout, Resource.Drawable.nav_dashboard_inactive, Resource.String.nav_dashboard);
            CreateGlobalNavTabWithText((int)OnnetTabType.Products, Resource.Layout.tab_item_layout, Resource.Drawable.nav_personal_inactive, Resource.String.nav_personal);
            CreateGlobalNavTabWithText((int)OnnetTabType.Accounts, Resource.Layout.tab_item_layout, Resource.Drawable.nav_accounts_inactive, Resource.String.nav_accounts);
            CreateGlobalNavTabWithText((int)OnnetTabType.GetHelp, Resource.Layout.tab_item_layout, Resource.Drawable.nav_help_inactive, Resource.String.nav_help);
            CreateGlobalNavTabWithText((int)OnnetTabType.Shop, Resource.Layout.tab_item_layout, Resource.Drawable.nav_shop_inactive, Resource.String.nav_shop);

            SetAndOpenTabPosition((int)OnnetTabType.Dashboard);
        }

        private void SetCurrentActiveTabIcon(OnnetTabType index)
        {
            SetTabAsInactive(_previousTab);
            SetTabAsActive(index);

            _previousTab = index;
        }

        private void SetTabAsActive(OnnetTabType currentTab)
        {
            switch (currentTab)
            {
                case OnnetTabType.Dashboard: UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.nav_dashboard_active, true); break;
                case OnnetTabType.Products: UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.nav_personal_active, true); break;
                case OnnetTabType.Accounts: UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.nav_accounts_active, true); break;
                case OnnetTabType.GetHelp: UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.nav_help_active, true); break;
                // TrackIssue's position 5 is past the five tabs created, so
                // UpdateGlobalNavTabState finds no tab and returns without changing anything.
                case OnnetTabType.TrackIssue: UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.nav_track_active, true); break;
                case OnnetTabType.Shop: ViewModel.NavigateToShopCommand.Execute(); break;
            }
        }

        private void SetTabAsInactive(OnnetTabType previousTab)
        {
            switch (previousTab)
            {
                case OnnetTabType.Dashboard: UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.nav_dashboard_inactive, false); break;
                case OnnetTabType.Accounts: UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.nav_accounts_inactive, false); break;
                case OnnetTabType.Products: UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.nav_personal_inactive, false); break;
                case OnnetTabType.GetHelp: UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.nav_help_inactive, false); break;
                case OnnetTabType.TrackIssue: UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.nav_track_inactive, false); break;
            }
        }

        protected override void SetAndOpenTabPosition(int index)
        {
            switch ((OnnetTabType)index)
            {
                case OnnetTabType.Dashboard: ViewModel.ShowGlobalNavigation<DashboardViewModel>(); break;
                // Accounts and Products load through commands on this view model rather than
                // through ShowGlobalNavigation.
                case OnnetTabType.Accounts: ViewModel.AndroidLoadOnnetBillCommand.Execute(); break;
                case OnnetTabType.Products: ViewModel.AndroidLoadOnnetProductCommand.Execute(); break;
                case OnnetTabType.GetHelp: ViewModel.ShowGlobalNavigation<GetHelpViewModel>(); break;
                case OnnetTabType.Shop: ViewModel.NavigateToShopCommand.Execute(); break;
            }
        }

        /// <summary>
        /// Fragment types not listed return _previousTab. For example, with Accounts highlighted,
        /// an unmapped fragment resets Accounts to inactive and immediately makes it active again,
        /// so it stays highlighted.
        /// </summary>
        private OnnetTabType MapFragmentTypeToTab(Type fragment)
        {
            if (fragment == typeof(MyBillProductWalletFragment)) return OnnetTabType.Accounts;
            if (fragment == typeof(TrackSearchLandingFragment)) return OnnetTabType.TrackIssue;
            if (fragment == typeof(PersonalDashboardContainerFragment)) return OnnetTabType.Products;
            if (fragment == typeof(GetHelpFragment)) return OnnetTabType.GetHelp;
            if (fragment == typeof(DashboardFragment) ||
                fragment == typeof(TutorialFragment)) return OnnetTabType.Dashboard;

            return _previousTab;
        }

        /// <summary>
        /// The values are tab positions; only 0 to 4 get tabs in SetupTabLayout.
        /// </summary>
        enum OnnetTabType
        {
            Dashboard = 0,
            Products = 1,
            Accounts = 2,
            GetHelp = 3,
            Shop = 4,
            TrackIssue = 5,
        }
    }
}

/*
 * Tablet tab host for the ONNET view model, built like the logged-in tablet activity. It creates
 * footer tabs in OnCreate, opens the dashboard, and maps each fragment change back to a tab so the
 * highlighted icon follows navigation. Unlike that activity, it connects the view model to
 * connectivity events only while resumed and loads the Products and Accounts tabs through
 * commands. It also gives TrackIssue active and inactive icons and leaves frame visibility alone.
 * Back presses go to an open drawer, then a registered listener, then the default handling.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Shared.Caching;
using System;
using ZentaNo.Droid.Helpers;
using ZentaNo.Droid.Interfaces;
using ZentaNo.ViewModels;


namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Unlike the logged-in tablet activity, the window pans for the soft keyboard instead of
    /// resizing.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.UserLandscape, WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateHidden, Name = "zentano.droid.views.ONNETTabActivityTablet")]
    public class ONNETTabActivityTablet : BaseLoggedCachingFragmentActivity<ONNETTabViewModel>, IDrawerActivity
    {
        /// <summary>
        /// Same order as the footer tabs; the integer values 0 to 5 double as tab indices for the
        /// base helpers.
        /// </summary>
        private enum OnnetTabType
        {
            Dashboard,
            Products,
            Accounts,
            GetHelp,
            Shop,
            TrackIssue
        }

        /// <summary>
        /// Starts as Dashboard, the enum default, and is the fallback result of
        /// MapFragmentTypeToTab.
        /// </summary>
        private OnnetTabType _previousTab;
        /// <summary>
        /// While a listener is registered, OnBackPressed calls it whenever the drawer is closed.
        /// </summary>
        public interface IOnBackPressedListener
        {
            void HandleBackPress();
        }
        protected IOnBackPressedListener _onBackPressedListener;

        /// <summary>
        /// Layout inflated by the base activity for this screen.
        /// </summary>
        protected override int ContentLayoutId
        {
            get
            {
                return Resource.Layout.ActivityOnnetTabLayoutTablet;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.Title = string.Empty;

            SetupTabLayout();

            // The left menu is requested only on a fresh start, not when restoring from a saved
            // bundle.
            if (bundle == null)
            {
                ViewModel.ShowLeftMenu();
            }
        }

        public void OpenCloseLeftMenu()
        {
            if (this.DrawerLayout.IsDrawerOpen(GravityCompat.Start))
            {
                this.DrawerLayout.CloseDrawer(GravityCompat.Start);
            }
            else
            {
                this.DrawerLayout.OpenDrawer(GravityCompat.Start);
            }
        }

        public override void OnFragmentChanged(IMvxCachedFragmentInfo fragmentInfo)
        {
            base.OnFragmentChanged(fragmentInfo);

            // This compares against SlideOutMenuFragment, not the tablet menu type, so only that
            // fragment leaves the highlight unchanged.
            if (fragmentInfo.FragmentType != typeof(SlideOutMenuFragment))
            {
                SetCurrentActiveTabIcon(MapFragmentTypeToTab(fragmentInfo.FragmentType));
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Subscribing here and unsubscribing in OnPause keeps the handler attached once per
            // foreground period, so resume cycles do not stack duplicate handlers.
            ViewModel.ConnectivityService.ConnectivityChanged += ViewModel.ConnectivityChanged;
            // Reset each time the screen returns to the foreground.
            ViewModel.NavigatedAway = false;
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Detached on every pause, so the view model gets no connectivity events while the
            // activity is in the background.
            ViewModel.ConnectivityService.ConnectivityChanged -= ViewModel.ConnectivityChanged;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;
            // The home button only opens the drawer and consumes the event.
            if (itemId == Android.Resource.Id.Home)
            {
                DrawerLayout.OpenDrawer(GravityCompat.Start);

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void SetupTabLayout()
        {
            // Creates footer tabs 0 to 4; TrackIssue has no footer tab, though it still has icon
            // states below.
            CreateGlobalNavTabWithText((int)OnnetTabType.Dashboard, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavHome, Resource.String.global_nav_home);
            CreateGlobalNavTabWithText((int)OnnetTabType.Products, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavProducts, Resource.String.global_nav_products);
            CreateGlobalNavTabWithText((int)OnnetTabType.Accounts, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavAccounts, Resource.String.global_nav_accounts);
            CreateGlobalNavTabWithText((int)OnnetTabType.GetHelp, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavHelp, Resource.String.global_nav_help);
            CreateGlobalNavTabWithText((int)OnnetTabType.Shop, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavShopLayout, Resource.String.global_nav_shop);


            // Opens Dashboard first; its highlight follows when the fragment change arrives.
            SetAndOpenTabPosition((int)OnnetTabType.Dashboard);
        }

        private void SetCurrentActiveTabIcon(OnnetTabType index)
        {
            // Revert happens before highlight, so passing the current tab again still leaves it
            // active.
            SetTabAsInactive(_previousTab);
            SetTabAsActive(index);

            this._previousTab = index;
        }

        /// <summary>
        /// Covers TrackIssue as well as the four main tabs; Shop matches no case and keeps its
        /// icon.
        /// </summary>
        private void SetTabAsActive(OnnetTabType currentTab)
        {
            switch (currentTab)
            {
                case OnnetTabType.Dashboard:
                    UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.GlobalNavHomeW, true);
                    break;
                case OnnetTabType.Products:
                    UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.GlobalNavProductsW, true);
                    break;
                case OnnetTabType.Accounts:
                    UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.GlobalNavAccountsW, true);
                    break;
                case OnnetTabType.GetHelp:
                    UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.GlobalNavHelpW, true);
                    break;
                case OnnetTabType.TrackIssue:
                    UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.GlobalNavTrackW, true);
                    break;
            }
        }

        /// <summary>
        /// Restores plain drawables for the same five tabs that SetTabAsActive highlights. The
        /// switch order here does not matter because each case is independent.
        /// </summary>
        private void SetTabAsInactive(OnnetTabType previousTab)
        {
            switch (previousTab)
            {
                case OnnetTabType.Dashboard:
                    UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.GlobalNavHome, false);
                    break;
                case OnnetTabType.Accounts:
                    UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.GlobalNavAccounts, false);
                    break;
                case OnnetTabType.Products:
                    UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.GlobalNavProducts, false);
                    break;
                case OnnetTabType.GetHelp:
                    UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.GlobalNavHelp, false);
                    break;
                case OnnetTabType.TrackIssue:
                    UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.GlobalNavTrack, false);
                    break;
            }
        }

        protected override void SetAndOpenTabPosition(int index)
        {
            // Products and Accounts run Android-specific load commands rather than
            // ShowGlobalNavigation. Index 5 (TrackIssue) matches no case and does nothing.
            switch ((OnnetTabType)index)
            {
                case OnnetTabType.Dashboard:
                    ViewModel.ShowGlobalNavigation<DashboardViewModel>();
                    break;
                case OnnetTabType.Accounts:
                    ViewModel.AndroidLoadOnnetBillCommand.Execute();
                    break;
                case OnnetTabType.Products:
                    ViewModel.AndroidLoadOnnetProductCommand.Execute();
                    break;
                case OnnetTabType.GetHelp:
                    ViewModel.ShowGlobalNavigation<GetHelpDetailViewModel>();
                    break;
                case OnnetTabType.Shop:
                    ViewModel.NavigateToShopCommand.Execute();
                    break;
            }
        }

        private OnnetTabType MapFragmentTypeToTab(Type fragment)
        {
            // Example: the wallet fragment highlights Accounts and
            // PersonalDashboardContainerFragmentTablet highlights Products. Types not listed keep
            // the current highlight.
            if (fragment == typeof(MyBillProductWalletFragmentTablet))
                return OnnetTabType.Accounts;

            if (fragment == typeof(TrackSearchLandingFragmentTablet))
                return OnnetTabType.TrackIssue;

            if (fragment == typeof(PersonalDashboardContainerFragmentTablet))
                return OnnetTabType.Products;

            if (fragment == typeof(GetHelpDetailFragmentTablet))
                return OnnetTabType.GetHelp;

            if (fragment == typeof(DashboardFragmentTablet) || fragment == typeof(TutorialFragmentTablet))
                return OnnetTabType.Dashboard;

            return _previousTab;
        }

        public void SetOnBackPressedListener(IOnBackPressedListener onBackPressedListener)
        {
            _onBackPressedListener = onBackPressedListener;
        }

        /// <summary>
        /// Until cleared, the listener receives every back press made while the drawer is closed.
        /// </summary>
        public void ClearOnBackPressedListener()
        {
            _onBackPressedListener = null;
        }
        public override void OnBackPressed()
        {
            // A null DrawerLayout counts as closed because of the "?? false" fallback.
            if (DrawerLayout?.IsDrawerOpen(GravityCompat.Start) ?? false)
            {
                DrawerLayout.CloseDrawers();
            }
            else if (_onBackPressedListener != null)
            {
                _onBackPressedListener.HandleBackPress();
            }
            else
            {
                // There are no frame-specific rules here; Android's default back handling runs.
                base.OnBackPressed();
            }
        }
    }
}

/*
 * Hosts the tablet logged-in area: a drawer holding the slide-out menu, a footer row of global
 * navigation tabs, and three content frames whose fragments are swapped through the view model.
 * SetupTabLayout builds the tabs during OnCreate and opens the dashboard. After that, each
 * fragment change returns through OnFragmentChanged, which maps the fragment type to a tab, moves
 * the highlighted icon using _previousTab, and switches which frames are visible. Back presses go
 * first to an open drawer, then to a registered listener, then to frame-specific rules before the
 * default handling.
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
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.UserLandscape, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden, Name = "zentano.droid.views.LoggedInTabActivityTablet")]
    public class LoggedInTabActivityTablet : BaseLoggedCachingFragmentActivity<LoggedInTabViewModel>, IDrawerActivity
    {
        /// <summary>
        /// The integer values (Dashboard 0 up to TrackIssue 5) are passed to the base tab helpers
        /// as tab indices, so reordering members changes which footer tab each one refers to.
        /// </summary>
        private enum LoggedInTab
        {
            Dashboard,
            Products,
            Accounts,
            GetHelp,
            Shop,
            TrackIssue
        }

        /// <summary>
        /// Tab whose icon is currently highlighted. As an enum field it starts at 0, which is
        /// Dashboard. MapFragmentTypeToTab returns it for unmapped fragments, so the highlight
        /// stays put.
        /// </summary>
        private LoggedInTab _previousTab;
        /// <summary>
        /// Lets a fragment take over the back button: while one is registered, OnBackPressed calls
        /// it instead of running its own stack rules, but an open drawer is still closed first.
        /// </summary>
        public interface IOnBackPressedListener
        {
            void HandleBackPress();
        }
        /// <summary>
        /// Holds at most one listener; a second SetOnBackPressedListener call replaces the first.
        /// </summary>
        protected IOnBackPressedListener _onBackPressedListener;

        /// <summary>
        /// The inflated layout must provide content_frame, tablet_resize_nav_container and
        /// content_frame_full_width, because OnFragmentChanged uses all three without null checks.
        /// </summary>
        protected override int ContentLayoutId
        {
            get {
                return Resource.Layout.ActivityLoggedInTabLayoutTablet;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.Title = string.Empty;

            // Runs after base.OnCreate so the tab helpers work on the inflated layout; it also
            // opens the Dashboard tab.
            SetupTabLayout();

            // The menu is requested only on a fresh start; when the activity is recreated from a
            // saved bundle it is not requested again.
            if (bundle == null)
            {
                ViewModel.ShowMenu();
            }
        }

        /// <summary>
        /// Toggles the start-edge drawer according to its current state, unlike the home button,
        /// which only opens it.
        /// </summary>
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

            // Menu fragment changes leave the tab highlight unchanged but still fall through to
            // the frame visibility rules below.
            if (fragmentInfo.FragmentType != typeof(SlideOutMenuFragmentTablet))
            {
                // Example: MyBillFragmentTablet maps to Accounts, so the old tab's icon reverts
                // and the Accounts icon switches to its active drawable.
                SetCurrentActiveTabIcon(MapFragmentTypeToTab(fragmentInfo.FragmentType));
            }

            var fragmentContentFrame = FindViewById<FrameLayout>(Resource.Id.content_frame);
            var navigationContentFrame = FindViewById<FrameLayout>(Resource.Id.tablet_resize_nav_container);
            var fragmentContentFrameLargeScreen = FindViewById<FrameLayout>(Resource.Id.content_frame_full_width);

            // Products is the one fragment that uses the full-width frame alone.
            if (fragmentInfo.FragmentType == typeof(MyProductsFragmentTablet))
            {
                // If the content is my products, use the Content frame large screen, because my products 
                // uses a 3 panel view

                fragmentContentFrameLargeScreen.Visibility = ViewStates.Visible;

                // Invisible rather than Gone, so the hidden frames keep their layout space and are
                // ready to be shown again.
                fragmentContentFrame.Visibility = ViewStates.Invisible;
                navigationContentFrame.Visibility = ViewStates.Invisible;

                return;
            }

            // Every other fragment uses the paired content and navigation frames, so the
            // full-width frame is hidden again.
            fragmentContentFrameLargeScreen.Visibility = ViewStates.Invisible;
                
            fragmentContentFrame.Visibility = ViewStates.Visible;
            navigationContentFrame.Visibility = ViewStates.Visible;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;
            // The action bar home button always opens the drawer and consumes the event; it never
            // closes it.
            if (itemId == Android.Resource.Id.Home)
            {
                DrawerLayout.OpenDrawer(GravityCompat.Start);

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void SetupTabLayout()
        {
            // Creates footer tabs 0 to 4, each from the same tab layout with its own icon and
            // label. TrackIssue gets no footer tab.
            CreateGlobalNavTabWithText((int)LoggedInTab.Dashboard, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavHome, Resource.String.global_nav_home);
            CreateGlobalNavTabWithText((int)LoggedInTab.Products, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavProducts, Resource.String.global_nav_products);
            CreateGlobalNavTabWithText((int)LoggedInTab.Accounts, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavAccounts, Resource.String.global_nav_accounts);
            CreateGlobalNavTabWithText((int)LoggedInTab.GetHelp, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavHelp, Resource.String.global_nav_help);
            CreateGlobalNavTabWithText((int)LoggedInTab.Shop, Resource.Layout.LayoutGlobalNavigationFooterTab, Resource.Drawable.GlobalNavShopLayout, Resource.String.global_nav_shop);

            // Opens Dashboard as the first tab; its highlight is set later, when the resulting
            // fragment change reaches OnFragmentChanged.
            SetAndOpenTabPosition((int)LoggedInTab.Dashboard);
        }

        private void SetCurrentActiveTabIcon(LoggedInTab index)
        {
            // Reverting first and highlighting second matters when index equals _previousTab: the
            // active drawable is applied last and wins.
            SetTabAsInactive(_previousTab);
            SetTabAsActive(index);

            this._previousTab = index;
        }

        /// <summary>
        /// Applies the "W" drawable and active state for the four tabs listed. Any other value
        /// matches no case and changes nothing.
        /// </summary>
        private void SetTabAsActive(LoggedInTab currentTab)
        {
            switch (currentTab)
            {
                case LoggedInTab.Dashboard:
                    UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.GlobalNavHomeW, true);
                    break;
                case LoggedInTab.Products:
                    UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.GlobalNavProductsW, true);
                    break;
                case LoggedInTab.Accounts:
                    UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.GlobalNavAccountsW, true);
                    break;
                case LoggedInTab.GetHelp:
                    UpdateGlobalNavTabState((int)currentTab, Resource.Drawable.GlobalNavHelpW, true);
                    break;
            }
        }

        /// <summary>
        /// Mirror of SetTabAsActive: restores the plain drawable and the inactive state for the
        /// same four tabs.
        /// </summary>
        private void SetTabAsInactive(LoggedInTab previousTab)
        {
            switch (previousTab)
            {
                case LoggedInTab.Dashboard:
                    UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.GlobalNavHome, false);
                    break;
                case LoggedInTab.Products:
                    UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.GlobalNavProducts, false);
                    break;
                case LoggedInTab.Accounts:
                    UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.GlobalNavAccounts, false);
                    break;
                case LoggedInTab.GetHelp:
                    UpdateGlobalNavTabState((int)previousTab, Resource.Drawable.GlobalNavHelp, false);
                    break;
            }
        }

        protected override void SetAndOpenTabPosition(int index)
        {
            // Example: index 2 casts to Accounts and shows MyBillViewModel. Shop runs a command
            // instead of showing a view model, and an index outside the enum matches no case and
            // does nothing.
            switch ((LoggedInTab)index)
            {
                case LoggedInTab.Dashboard:
                    ViewModel.ShowGlobalNavigation<DashboardViewModel>();
                    break;
                case LoggedInTab.Products:
                    ViewModel.ShowGlobalNavigation<MyProductsViewModel>();
                    break;
                case LoggedInTab.Accounts:
                    ViewModel.ShowGlobalNavigation<MyBillViewModel>();
                    break;
                case LoggedInTab.GetHelp:
                    ViewModel.ShowGlobalNavigation<GetHelpDetailViewModel>();
                    break;
                case LoggedInTab.TrackIssue:
                    ViewModel.ShowGlobalNavigation<TrackViewModel>();
                    break;
                case LoggedInTab.Shop:
                    ViewModel.NavigateToShopCommand.Execute();
                    break;
            }
        }

        private LoggedInTab MapFragmentTypeToTab(Type fragment)
        {
            if (fragment == typeof(GetHelpDetailFragmentTablet))
                return LoggedInTab.GetHelp;

            if (fragment == typeof(TrackMenuFragmentTablet))
                return LoggedInTab.TrackIssue;

            if (fragment == typeof(MyProductsFragmentTablet))
                return LoggedInTab.Products;

            if (fragment == typeof(MyBillFragmentTablet))
                return LoggedInTab.Accounts;

            // The tutorial counts as Dashboard, so the Dashboard tab stays highlighted while it is
            // shown.
            if (fragment == typeof(DashboardFragmentTablet) || fragment == typeof(TutorialFragmentTablet))
                return LoggedInTab.Dashboard;

            return _previousTab;
        }

        public void SetOnBackPressedListener(IOnBackPressedListener onBackPressedListener)
        {
            _onBackPressedListener = onBackPressedListener;
        }

        /// <summary>
        /// Until this is called, the listener keeps receiving every back press, whichever fragment
        /// is showing.
        /// </summary>
        public void ClearOnBackPressedListener()
        {
            _onBackPressedListener = null;
        }

        public override void OnBackPressed()
        {
            // A null DrawerLayout counts as a closed drawer because of the null-conditional and
            // "?? false".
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
                var lastFragmentInfo = GetLastFragmentInfo();
                // Looks up the fragments currently placed in the two frames by their container
                // ids.
                var fragmentContentFrame = this.SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);
                var fragmentContentFrameFullWidth = this.SupportFragmentManager.FindFragmentById(Resource.Id.tablet_resize_nav_container);

                // In the MyBill navigation view, unless the wallet fragment sits in
                // tablet_resize_nav_container, back empties the whole back stack and then reopens
                // MyBill as a fresh tab.
                if (fragmentContentFrame.GetType() == typeof(MyBillNavigationFragmentTablet) && fragmentContentFrameFullWidth.GetType() != typeof(MyBillProductWalletFragmentTablet))
                {
                    // PopBackStackImmediate pops one entry synchronously, so the loop ends when
                    // BackStackEntryCount reaches zero.
                    while (this.SupportFragmentManager.BackStackEntryCount > 0)
                    {
                        this.SupportFragmentManager.PopBackStackImmediate();
                    }
                    ViewModel.ShowGlobalNavigation<MyBillViewModel>();
                }
                else
                {
                    // At these top-level screens, back sends the whole task to the background
                    // instead of finishing the activity.
                    if (fragmentContentFrameFullWidth.GetType() == typeof(MyBillFragmentTablet) || fragmentContentFrame.GetType() == typeof(GetHelpNavigationFragmentTablet))
                    {
                        this.MoveTaskToBack(true);
                    }
                    else
                    {
                        base.OnBackPressed();
                    }
                }
            }
        }
    }
}

/*
 * Sets up the screen's view from the top-up quick link layout, in the main menu frame. Before the
 * base view is created, it turns off title binding and gives the view model a delegate that closes
 * the drawers, so the view model can await it before it navigates. On API levels above 19 it then
 * adds top padding to the main layout.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Interfaces;
using ZentaNo.ViewModels;
using Android.OS;
using Android.Views.InputMethods;
using Android.Views;
using Android.Widget;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.menu_frame, false)]
    [Register("zentano.droid.views.TopupQuickLinkFragmentTablet")]
    public class TopupQuickLinkFragmentTablet : BaseFragment<TopupQuickLinkViewModel>
    {
        protected override int FragmentId => Resource.Layout.topup_quick_link_tablet;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            CanBindTitle = false;
            ViewModel.CloseMenuBeforeNavigatingAsync = CloseDrawerAsync;
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            //Adds top spacing to the "What is Top-up" webview on Tablet devices newer than KitKat.
            if ((int) Build.VERSION.SdkInt > 19)
            {
                var topupView = view.FindViewById<RelativeLayout>(Resource.Id.MainLayout);
                // The 24 dip are converted to pixels for the current display, so on a screen with
                // a density of 2.0 the top padding is 48 px.
                topupView.SetPadding(0, (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 24, Resources.DisplayMetrics), 0, 0);
            }

            return view;
        }

        /// <summary>
        /// Activity must implement IDrawerActivity or the cast throws. The returned task finishes
        /// 150 ms after the close request, so the view model continues only after that pause.
        /// </summary>
        private async Task CloseDrawerAsync()
        {
            ((IDrawerActivity)Activity).DrawerLayout.CloseDrawers();
            await Task.Delay(TimeSpan.FromMilliseconds(150));
        }
    }
}

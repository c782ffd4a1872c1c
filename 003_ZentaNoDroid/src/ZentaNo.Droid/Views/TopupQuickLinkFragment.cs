/*
 * Fragment shown in the logged-in tab container that inflates the top-up quick link layout. While
 * its view is created, it gives its view model a callback that closes the navigation drawer and
 * waits briefly before navigation. On Android versions above KitKat it also pads the top icon
 * layout down so it sits below the translucent status bar.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.Util;
using ZentaNo.Droid.Interfaces;
using System;
using Firebase.Analytics;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.TabLoggedInContainer, false)]
    [Register("zentano.droid.views.TopupQuickLinkFragment")]
    public class TopupQuickLinkFragment : BaseFragment<TopupQuickLinkViewModel>
    {
        #region Overrides of BaseFragment<TopupQuickLinkViewModel>

        protected override int FragmentId => Resource.Layout.fragment_TopupQuicklink;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            CanBindTitle = false;

            // The view model awaits this callback before navigating. The hosting activity must
            // implement IDrawerActivity, because the callback casts Activity to reach its drawer.
            ViewModel.CloseMenuBeforeNavigatingAsync = CloseDrawerAsync;
            
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // handle translucent status bar for API levels above KitKat
            if ((int)Android.OS.Build.VERSION.SdkInt > (int)Android.OS.BuildVersionCodes.Kitkat)
            {
                var layout = view.FindViewById<RelativeLayout>(Resource.Id.relativeLayoutTopIco);
                // Converts 24 dp to pixels using the display density, so at density 2.0 the top
                // padding is 48 px. The other sides stay at 0.
                layout.SetPadding(0, (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 24, Resources.DisplayMetrics), 0, 0);
            }
            
            return view;
        }

        /// <summary>
        /// Close Drawer and wait for delay
        /// </summary>
        private async Task CloseDrawerAsync()
        {
            ((this.Activity as IDrawerActivity).DrawerLayout).CloseDrawers();

            // The 150 ms pause lets the drawer close before the awaiting caller goes on to
            // navigate.
            await Task.Delay(TimeSpan.FromMilliseconds(150));
        }

        #endregion
    }
   
}

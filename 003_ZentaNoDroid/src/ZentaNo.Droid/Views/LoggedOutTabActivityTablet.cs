/*
 * Landscape tablet activity for the logged-out tab. It asks the view model to show login only on a
 * fresh start, and listens for connectivity changes only between resume and pause.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.UserLandscape, WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateHidden, Name = "zentano.droid.views.LoggedOutTabActivityTablet")]
    public class LoggedOutTabActivityTablet : BaseCachingFragmentActivity<LoggedOutTabViewModel>
    {
        protected override int ContentLayoutId
        {
            get { return Resource.Layout.ActivityLoggedOutTabLayoutTablet; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.Title = string.Empty;

            // A null bundle means a fresh start, so login is not shown again when the activity is
            // restored.
            if (bundle == null)
            {
                ViewModel.ShowLogin();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            ViewModel.NavigatedAway = false;
            // OnPause removes this handler, so each resume adds it once and it never stacks up.
            ViewModel.ConnectivityService.ConnectivityChanged += ViewModel.ConnectivityChanged;
            ViewModel.ShowConnectivityErrorModalPopup();
        }

        protected override void OnPause()
        {
            base.OnPause();

            ViewModel.ConnectivityService.ConnectivityChanged -= ViewModel.ConnectivityChanged;
        }
    }
}

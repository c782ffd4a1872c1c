/*
 * Host activity for the logged-out flow. It shows the login screen on first launch and, while in
 * the foreground, forwards connectivity changes from the view model's service to the view model.
 */
using System.Runtime;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using ZentaNo.ViewModels;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/LoginTheme", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden, Name = "zentano.droid.views.LoggedOutTabActivity")]
    public class LoggedOutTabActivity : BaseCachingFragmentActivity<LoggedOutTabViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.activity_logged_out_tabbed;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Title = string.Empty;

            if (bundle == null) // Only start show on launch
            {
                ViewModel.ShowLogin();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Subscribing here and unsubscribing in OnPause keeps exactly one handler attached
            // while the activity is visible. The connectivity error popup is re-shown on every
            // resume.
            ViewModel.NavigatedAway = false;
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

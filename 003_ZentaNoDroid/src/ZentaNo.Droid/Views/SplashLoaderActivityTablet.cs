/*
 * Tablet version of the splash loader, with the same view model and layout but in user-landscape
 * orientation, and without the phone version's agent start, message or GIF animation.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Felipecsl.GifImageViewLibrary;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.Multiple, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden, ScreenOrientation = ScreenOrientation.UserLandscape, NoHistory = true, Name = "zentano.droid.views.SplashLoaderActivityTablet")]
    public class SplashLoaderActivityTablet : BaseActivity<SplashLoaderViewModel>
    {
        protected override int ContentLayoutId
        {
            get { return Resource.Layout.activity_splash_loader; }
        }
    }
}

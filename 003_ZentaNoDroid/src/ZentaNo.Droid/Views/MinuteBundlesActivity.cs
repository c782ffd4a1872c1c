/*
 * Portrait-locked screen for MinuteBundlesViewModel that supplies nothing but its layout to the
 * generic base activity. The window resizes when the soft keyboard shows, and the keyboard starts
 * hidden.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateHidden, Name = "zentano.droid.views.MinuteBundlesActivity")]
    public class MinuteBundlesActivity : BaseActivity<MinuteBundlesViewModel>
    {
        protected override int ContentLayoutId
        {
            get
            {
                return Resource.Layout.activity_minute_bundles;
            }
        }
    }
}

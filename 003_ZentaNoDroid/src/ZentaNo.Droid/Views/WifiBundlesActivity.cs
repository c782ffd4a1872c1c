/*
 * Portrait-only screen for WifiBundlesViewModel that shows the bundles_wifi layout.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using ZentaNo.ViewModels;
using Android.Support.V4.View;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The window resizes for the soft keyboard, which starts hidden when the screen opens.
    /// </summary>
    [Activity(
         Theme = "@style/AppTheme",
         ScreenOrientation = ScreenOrientation.Portrait,
         WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateHidden,
         Name = "zentano.droid.views.WifiBundlesActivity"
     )]
    public class WifiBundlesActivity : BaseActivity<WifiBundlesViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.bundles_wifi;
    }
}

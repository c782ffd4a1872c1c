/*
 * Portrait-only screen for SmsMmsBundlesViewModel that shows the bundles_sms_mms layout.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The window resizes for the soft keyboard, which starts hidden when the screen opens.
    /// </summary>
    [Activity(
         Theme = "@style/AppTheme",
         ScreenOrientation = ScreenOrientation.Portrait,
         WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateHidden,
         Name = "zentano.droid.views.SmsMmsBundlesActivity"
     )]
    public class SmsMmsBundlesActivity : BaseActivity<SmsMmsBundlesViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.bundles_sms_mms;
    }
}

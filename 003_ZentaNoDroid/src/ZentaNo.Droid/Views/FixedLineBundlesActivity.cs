/*
 * Portrait-locked screen for FixedLineBundlesViewModel that only hands its layout to the generic
 * base activity. Its window resizes for the soft keyboard, which starts hidden when the screen
 * opens.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateHidden, Name = "zentano.droid.views.FixedLineBundlesActivity")]
    public class FixedLineBundlesActivity : BaseActivity<FixedLineBundlesViewModel>
    {
        protected override int ContentLayoutId
        {
            get
            {
                return Resource.Layout.activity_fixed_line_bundles;
            }
        }
    }
}

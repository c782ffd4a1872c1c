/*
 * Portrait-locked screen for FixedLineLookAlikeBundlesViewModel from the top-up view models. It
 * only hands its layout to the generic base activity. Its window resizes when the soft keyboard
 * shows, and the keyboard starts hidden on entry.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        Name = "zentano.droid.views.FixedLineLookAlikeBundlesActivity")]
    public class FixedLineLookAlikeBundlesActivity : BaseActivity<FixedLineLookAlikeBundlesViewModel>
    {
        protected override int ContentLayoutId
        {
            get
            {
                return Resource.Layout.activity_fixed_line_look_alike_bundles;
            }
        }
    }
}

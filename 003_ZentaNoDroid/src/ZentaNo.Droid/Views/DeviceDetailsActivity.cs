/*
 * Portrait-locked screen for DeviceDetailsViewModel that adds nothing but its layout to the
 * generic base activity. Its window resizes when the soft keyboard appears, so content is laid out
 * in the space left above it, and the keyboard starts hidden.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.Content.PM;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden, Name = "zentano.droid.views.DeviceDetailsActivity")]
    public class DeviceDetailsActivity : BaseActivity<DeviceDetailsViewModel>
    {
        protected override int ContentLayoutId
        {
            get
            {
                return Resource.Layout.activity_device_details;
            }
        }
    }
}

/*
 * Hosts the InternationalRoamingViewModel screen as a portrait-only activity that resizes for the
 * soft keyboard; ContentLayoutId names its layout.
 */
using Android.App;
using Android.Content.PM;
using ZentaNo.ViewModels;
using Android.Views;

namespace ZentaNo.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/AppTheme", WindowSoftInputMode = SoftInput.AdjustResize,
        Name = "zentano.droid.views.InternationalRoamingActivity")]
    public class InternationalRoamingActivity : BaseActivity<InternationalRoamingViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.InternationalRoamingActivity;
    }
}

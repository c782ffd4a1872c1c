/*
 * Hosts the ManageMultiSIMViewModel screen as a portrait-only activity that resizes for the soft
 * keyboard; the base activity takes its layout from ContentLayoutId.
 */
using Android.App;
using Android.Content.PM;
using ZentaNo.ViewModels;
using Android.Views;

namespace ZentaNo.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/AppTheme", WindowSoftInputMode = SoftInput.AdjustResize,
        Name = "zentano.droid.views.ManageMultiSimActivity")]
    public class ManageMultiSimActivity : BaseActivity<ManageMultiSIMViewModel>
    {
        protected override int ContentLayoutId
        {
            get { return Resource.Layout.ManageMultiSimActivity; }
        }
    }
}

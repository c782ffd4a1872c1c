/*
 * Shows the EFT details screen as a portrait-only activity bound to its view model, using its own
 * content layout.
 */
using Android.App;
using Android.Content.PM;
using ZentaNo.Droid;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, Name = "zentano.droid.views.EFTDetailsActivity")]
    public class EFTDetailsActivity : BaseActivity<EFTDetailsViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.EFTDetailsActivity;
    }
}

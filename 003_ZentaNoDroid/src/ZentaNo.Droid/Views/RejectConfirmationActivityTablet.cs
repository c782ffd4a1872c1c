/*
 * Tablet activity that shows a reject confirmation popup, backed by RejectPopupViewModel; it only
 * names the PopupView layout as its content for BaseActivity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Helpers;
using ZentaNo.Services;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Subscription;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The activity is locked to portrait. Its soft keyboard starts hidden and does not resize the
    /// layout, because of AdjustNothing combined with StateHidden.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing | SoftInput.StateHidden, Name = "zentano.droid.views.RejectConfirmationActivityTablet")]
    public class RejectConfirmationActivityTablet : BaseActivity<RejectPopupViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.PopupView;
    }
}

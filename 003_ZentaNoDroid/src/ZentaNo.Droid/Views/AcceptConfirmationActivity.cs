/*
 * Declares the portrait-locked screen for RejectPopupViewModel's counterpart,
 * AcceptPopupViewModel. It adds no behaviour beyond handing its layout to the generic base
 * activity. The window neither resizes nor pans for the soft keyboard, which starts hidden.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Subscription;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing | SoftInput.StateHidden, Name = "zentano.droid.views.AcceptConfirmationActivity")]
    public class AcceptConfirmationActivity : BaseActivity<AcceptPopupViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.activity_accept_confirmation;
    }
}

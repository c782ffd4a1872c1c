/*
 * Portrait activity showing payment history details with the paymenthistorydetails layout; the
 * soft keyboard starts hidden, and the window resizes rather than being covered when the keyboard
 * opens.
 */
using Android.App;
using MvvmCross.Droid.Support.V7.AppCompat;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateHidden,
        Name = "zentano.droid.views.PaymentHistoryDetailsActivity")]
    public class PaymentHistoryDetailsActivity : BaseActivity<PaymentHistoryDetailsViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.paymenthistorydetails;
    }
}

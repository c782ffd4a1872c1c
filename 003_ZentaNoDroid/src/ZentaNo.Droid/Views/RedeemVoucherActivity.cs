/*
 * Portrait voucher redemption screen for RedeemVoucherViewModel, whose layout depends on the view
 * model, with part of the description text restyled after creation.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        Name = "zentano.droid.views.RedeemVoucherActivity"
    )]
    public class RedeemVoucherActivity : BaseActivity<RedeemVoucherViewModel>
    {
        /// <summary>
        /// Read by the base when it sets the content view, so ViewModel must be ready by then;
        /// CommandCentre true picks redeem_voucher, otherwise redeem_voucher_ironman.
        /// </summary>
        protected override int ContentLayoutId => ViewModel.CommandCentre ? Resource.Layout.redeem_voucher : Resource.Layout.redeem_voucher_ironman;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var start = FindViewById<Android.Widget.TextView>(Resource.Id.tvDesc);
            var text = start.Text;
            // Styles the fixed character range 73 to 107 of the description in purple, so it
            // shifts if the resource text changes.
            var styled = StyleTextHelper.StyleText(
                this, text, 73, 107,
                Resource.Color.purple, false, true);
            start.SetText(styled, Android.Widget.TextView.BufferType.Spannable);
        }
    }
}

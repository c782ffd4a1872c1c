/*
 * Shows the success screen for RedeemVoucherSuccessViewModel as an MvvmCross fragment, placed in
 * GenericContainerViewModel's container view, built from the redeem_voucher_success layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.container, false)]
    [Register("zentano.droid.views.RedeemVoucherSuccessFragment")]
    public class RedeemVoucherSuccessFragment : BaseFragment<RedeemVoucherSuccessViewModel>
    {
        protected override int FragmentId => Resource.Layout.redeem_voucher_success;
    }

}

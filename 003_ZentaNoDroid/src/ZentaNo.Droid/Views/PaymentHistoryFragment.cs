/*
 * Payment history fragment shown in the generic_container_content area of the
 * GenericContainerViewModel activity; it is added to the back stack, so Back removes it and shows
 * the prior fragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.PaymentHistoryFragment")]
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.generic_container_content, true)]
    public class PaymentHistoryFragment : BaseFragment<PaymentHistoryViewModel>
    {
        protected override int FragmentId => Resource.Layout.paymenthistory_fragment;

        protected override bool CanBindHud => false;
    }
}

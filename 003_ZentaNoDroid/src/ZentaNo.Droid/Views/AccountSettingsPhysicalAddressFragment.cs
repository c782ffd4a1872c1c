/*
 * Shows the physical-address account settings screen as a fragment placed in the generic
 * container's content frame, inflating its own layout.
 */
using Android.Runtime;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.ContentFrame, true)]
    [Register("zentano.droid.views.AccountSettingsPhysicalAddressFragment")]
    public class AccountSettingsPhysicalAddressFragment : BaseFragment<AccountSettingsPhysicalAddressViewModel>
    {
        protected override int FragmentId => Resource.Layout.AccountSettingsPhysicalAddressView;
    }
}

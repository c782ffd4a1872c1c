/*
 * Android fragment that shows AccountSettingsBillingAddressViewModel in the generic fragment
 * container, using the billing address layout through BaseFragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// MvvmCross places this fragment in GenericFragmentContainer when GenericContainerViewModel's
    /// view is shown; true adds it to the back stack.
    /// </summary>
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.GenericFragmentContainer, true)]
	[Register("zentano.droid.views.AccountSettingsBillingAddressFragment")]
    public class AccountSettingsBillingAddressFragment : BaseFragment<AccountSettingsBillingAddressViewModel>
    {
        protected override int FragmentId => Resource.Layout.AccountSettingsBillingAddressView;
    }
}

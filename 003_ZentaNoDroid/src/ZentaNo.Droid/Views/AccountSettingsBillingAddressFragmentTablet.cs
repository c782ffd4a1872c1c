/*
 * Tablet fragment for the billing address section of account settings, shown inside the content
 * frame of the AccountSettingsViewModel activity.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The false flag in MvxFragment keeps this fragment off the back stack.
    /// </summary>
    [Register("zentano.droid.views.AccountSettingsBillingAddressFragmentTablet")]
    [MvxFragment(typeof(AccountSettingsViewModel), Resource.Id.content_frame, false)]
    public class AccountSettingsBillingAddressFragmentTablet : BaseFragment<AccountSettingsBillingAddressViewModel>
    {
        protected override int FragmentId => Resource.Layout.accountsettings_billingaddress_fragment_tablets;
    }
}

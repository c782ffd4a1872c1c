/*
 * Tablet fragment for the contact details section of account settings, shown in the content frame
 * of the AccountSettingsViewModel activity.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The false flag in MvxFragment keeps it off the back stack.
    /// </summary>
    [Register("zentano.droid.views.AccountSettingsContactDetailsFragmentTablet")]
    [MvxFragment(typeof(AccountSettingsViewModel), Resource.Id.content_frame, false)]
    public class AccountSettingsContactDetailsFragmentTablet : BaseFragment<AccountSettingsContactDetailsViewModel>
    {
        protected override int FragmentId => Resource.Layout.accountsettings_contactdetails_fragment_tablets;
    }
}

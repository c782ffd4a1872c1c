/*
 * Tablet fragment for the case contact section of account settings, shown inside the content frame
 * of the AccountSettingsViewModel activity.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ZentaNo.Droid.Controls;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The false flag in MvxFragment keeps it off the back stack.
    /// </summary>
    [Register("zentano.droid.views.AccountSettingsCaseContactFragmentTablet")]
    [MvxFragment(typeof(AccountSettingsViewModel), Resource.Id.content_frame, false)]
    public class AccountSettingsCaseContactFragmentTablet : BaseFragment<AccountSettingsCaseContactViewModel>
    {
        protected override int FragmentId => Resource.Layout.accountsettings_casecontact_fragment_tablets;
    }
}

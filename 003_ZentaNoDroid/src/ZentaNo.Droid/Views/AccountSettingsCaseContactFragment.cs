/*
 * Android fragment that shows AccountSettingsCaseContactViewModel in the shared generic container,
 * with BaseFragment using the case contact layout resource.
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
    /// Register fixes the Java class name Android sees, so any layout or manifest reference to this
    /// fragment must use that exact name.
    /// </summary>
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.GenericFragmentContainer, true)]
	[Register("zentano.droid.views.AccountSettingsCaseContactFragment")]
    public class AccountSettingsCaseContactFragment : BaseFragment<AccountSettingsCaseContactViewModel>
    {
        protected override int FragmentId => Resource.Layout.AccountSettingsCaseContactView;
    }
}

/*
 * Phone fragment that MvvmCross places in content_frame under GenericContainerViewModel to show
 * the account password layout.
 */
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.content_frame)]
    public class MyProfileAccountPasswordFragment : BaseFragment<MyProfileAccountPasswordViewModel>
    {
        protected override int FragmentId => Resource.Layout.my_profile_account_password_fragment;
    }
}
